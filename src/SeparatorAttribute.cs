/*
 * Property attribute that holds a title, which the parameterless constructor sets to empty.
 */
using UnityEngine;

public class SeparatorAttribute : PropertyAttribute{
    public readonly string title;

    public SeparatorAttribute(){
        title = string.Empty;
    }

    public SeparatorAttribute(string _title){
        title = _title;
    }
}
