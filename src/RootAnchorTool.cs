/*
 * At play start, re-anchors the assigned widget to the UI root from guiModule. It applies the
 * stored relative and absolute values to each side whose record flag is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RootAnchorTool : MonoBehaviour
{
	[SerializeField]
	private UIWidget widget;
	
	[SerializeField]
	private float leftRelative;
	[SerializeField]
	private float rightRelative;
	[SerializeField]
	private float topRelative;
	[SerializeField]
	private float bottomRelative;
	
	[SerializeField]
	private float leftAbsolute;
	[SerializeField]
	private float rightAbsolute;
	[SerializeField]
	private float topAbsolute;
	[SerializeField]
	private float bottomAbsolute;
	
	[SerializeField]
	private bool leftRecord=true;
	[SerializeField]
	private bool rightRecord=true;
	[SerializeField]
	private bool topRecord=true;
	[SerializeField]
	private bool bottomRecord=true;
	
	void Start()
	{
		// ExecuteInEditMode makes Start run in the editor too; this return keeps edit mode from
		// re-anchoring the widget.
		if( Application.isPlaying==false )
			return;
		if( widget==null )
			return;
		// With all four flags off, the widget's anchors are left as they are.
		if( leftRecord==false &&	rightRecord==false && topRecord==false && bottomRecord==false )
			return;
		
		widget.SetAnchor(TeldatiaModuleManager.guiModule.UI_ROOT);
		// Each side gets its relative value first and its absolute offset second.
		if( leftRecord )
			widget.leftAnchor.Set(leftRelative, leftAbsolute);
		if( rightRecord )
			widget.rightAnchor.Set(rightRelative, rightAbsolute);
		if( topRecord )
			widget.topAnchor.Set(topRelative, topAbsolute);
		if( bottomRecord )
			widget.bottomAnchor.Set(bottomRelative, bottomAbsolute);
	}
}
