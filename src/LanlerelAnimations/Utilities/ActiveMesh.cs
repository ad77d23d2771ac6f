/*
 * Keeps exactly one of several meshes visible: each toggle hides every mesh, moves the index
 * forward and shows the mesh it now points to.
 */
using UnityEngine;
namespace LanlerelAnimations.Utilities
{
    [System.Serializable]
    public class ActiveMesh : MonoBehaviour
    {
        public Transform[] meshes;
        [SerializeField]
        protected int current = 0;
        public string Name = "NameHere";
       



        public virtual void ToogleMesh()
        {
            foreach (var m in meshes)
            {
                if (m) m.gameObject.SetActive(false);
            }
            current++;
            // With three meshes, current goes 0, 1, 2 and then wraps back to 0.
            if (current >= meshes.Length) current = 0;
            if (meshes[current]) meshes[current].gameObject.SetActive(true);
        }
    }
}
