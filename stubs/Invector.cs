// Stand-in for the Invector third-person controller: only the members the game's scripts call.
// It moves nothing; the controller keeps health and takes damage, the item manager keeps items.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Invector.CharacterController {
    public class vDamage {
        public int amount;
        public vDamage(int amount) { this.amount = amount; }
    }

    public class vMoveSpeed {
        public bool walkByDefault;
        public override string ToString() => "walkByDefault " + walkByDefault;
    }

    public class vThirdPersonController : MonoBehaviour {
        public vMoveSpeed freeSpeed = new vMoveSpeed();
        public float maxHealth = 100, currentHealth = 100;
        public UnityEvent<vDamage> onReceiveDamage = new UnityEvent<vDamage>();

        public void TakeDamage(vDamage damage) {
            currentHealth -= damage.amount;
            onReceiveDamage.Invoke(damage);
        }
    }
}

namespace Invector.ItemManager {
    public class vItem {
        public string name;
        public int id, amount;
        public bool equipped;
        public override string ToString() => name + " (id " + id + ") x" + amount + (equipped ? ", equipped" : "");
    }

    public class ItemReference {
        public int id, amount;
        public bool autoEquip;
        public ItemReference(int id) { this.id = id; }
    }

    public class vItemManager : MonoBehaviour {
        public List<vItem> itemDefinitions = new List<vItem>();
        public List<vItem> items = new List<vItem>();

        // Adds a copy of the definition with the reference's id; an unknown id adds nothing.
        public void AddItem(ItemReference reference, bool immediate) {
            var definition = itemDefinitions.Find(i => i.id == reference.id);
            if (definition != null)
                items.Add(new vItem { name = definition.name, id = definition.id, amount = reference.amount, equipped = reference.autoEquip });
        }

        public bool ContainItem(string name) => items.Exists(i => i.name == name);
        public bool ContainItem(int id) => items.Exists(i => i.id == id);
        public List<vItem> GetItems() => items;
    }

    public class vHideInInspector : PropertyAttribute {
        public vHideInInspector(string refField, bool invert) { }
    }
}
