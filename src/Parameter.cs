/*
 * Fills the required UILabel once, at Start, with a ParameterData value converted to text.
 */
using UnityEngine;
using pdd;

[RequireComponent(typeof(UILabel))]
public class Parameter : MonoBehaviour 
{
    /// <summary>
    /// 參數列表
    /// </summary>
    [Tooltip("從ParameterData取得的文字"), HideInInspector]
    public string EnumName;
    [Tooltip("從ParameterData取得的文字Enum"),HideInInspector]
    public ParameterEnum from;
    
    void Start()
    {
        // EnumName takes priority when it names a defined ParameterEnum member. Otherwise the from
        // field is used, so a misspelt EnumName falls back to from.
        if (this.EnumName != string.Empty
            && System.Enum.IsDefined(typeof(ParameterEnum), this.EnumName))
        {
            this.gameObject.GetComponent<UILabel>().text =
                ParameterData.Find((ParameterEnum)System.Enum.Parse(typeof(ParameterEnum), this.EnumName))
                + ""
                ;
        }
        else
        {
            this.gameObject.GetComponent<UILabel>().text =
                ParameterData.Find(this.from)
                + ""
                ;
        }
    }
}
