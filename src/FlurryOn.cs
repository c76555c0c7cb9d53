/*
 * Reports this object's enable, disable and press events to LANRIDORFlurry.Instance by configured
 * name. OnPressTwo sends the object's name as key and Two as value.
 */
using UnityEngine;

public class FlurryOn : MonoBehaviour
{
    public string NameOpen; public string NameClose; public string NamePress;
    public string Two; public bool onEnable; public bool onDisable;
    private void OnEnable()
    {
        if(onEnable)
        LANRIDORFlurry.Instance.pSetEventStr(NameOpen);
    }
    private void OnDisable()
    {
        if (onDisable)
            LANRIDORFlurry.Instance.pSetEventStr(NameClose);
    }
    public void OnPress() 
    { 
        LANRIDORFlurry.Instance.pSetEventStr(NamePress);
    }
    public void OnPressTwo()
    {
        LANRIDORFlurry.Instance.pSetEventKeyVal(name, Two);
    }
}
