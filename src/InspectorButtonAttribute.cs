/*
 * Method-only attribute that carries a method name and a button width. Each instance copies the
 * static default width of 150 when it is created, so a later change to the default leaves existing
 * instances unchanged.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class InspectorButtonAttribute : PropertyAttribute{
    public readonly string MethodName;

    public static float kDefaultButtonWidth = 150;

    private float _buttonWidth = kDefaultButtonWidth;

    public InspectorButtonAttribute(string MethodName){
        this.MethodName = MethodName;
    }

    public float ButtonWidth{
        get{
            return _buttonWidth;
        }

        set{
            _buttonWidth = value;
        }
    }
}
