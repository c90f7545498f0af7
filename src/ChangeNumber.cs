/*
 * Shows one character from save data by swapping the sprite on the attached UISprite. UpdateData
 * reads the stored string, and SetValueToObjs replaces the last three characters of the current
 * sprite name with the character's code padded to three digits.
 */
using UnityEngine;
using System;

/// <summary>
/// use to change roulette number
/// </summary>
public class ChangeNumber : UIGetSaveData
{
    public override void UpdateData()
    {
        string buf = saveDataCom.GetData<string>();
        SetValueToObjs(buf.ToCharArray());
    }

    protected void SetValueToObjs(char[] newValue)
    {
        // Any input other than exactly one character is logged and leaves the sprite unchanged.
        if (newValue.Length != 1)
        {
            TeldatiaDebug.LogError("字串太長 " + newValue.ToString());
            return;
        }

        UISprite sprite = GetComponent<UISprite>();
        //方法:
        //移除結尾3個數字(spirite的fileName是從000開始)
        //加上現在的數字
        string newName = sprite.spriteName.Substring(0, sprite.spriteName.Length - 3) + Convert.ToByte(newValue[0]).ToString().PadLeft(3, '0');
        // For the character '7', Convert.ToByte gives 55, so a name ending in "000" becomes one
        // ending in "055". The name is assigned only when it actually changes.
        if (newName != sprite.spriteName) sprite.spriteName = newName;
    }
    public void SetValueToObjs(char charValue)
    {
        UISprite sprite = GetComponent<UISprite>();
        //方法:
        //移除結尾3個數字(spirite的fileName是從000開始)
        //加上現在的數字
        string newName = sprite.spriteName.Substring(0, sprite.spriteName.Length - 3) + Convert.ToByte(charValue).ToString().PadLeft(3, '0');
        if (newName != sprite.spriteName) sprite.spriteName = newName;
    }

}
