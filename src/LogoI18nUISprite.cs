/*
 * On Start, copies into the sibling UISprite the atlas and sprite name that GetAtlas and
 * GetSpriteName pick for the current Config.i18n value.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class LogoI18nUISprite : MonoBehaviour
{
	#region [Editor]
	[SerializeField]
	UIAtlas mAtlas_zhtw;

	[SerializeField]
	string mSpriteName_zhtw;

	[SerializeField]
	UIAtlas mAtlas_zhcn;

	[SerializeField]
	string mSpriteName_zhcn;
	#endregion

	#region [Event]
	void Start()
	{
		var uiSprite = base.GetComponent<UISprite>();
		var atlas = this.GetAtlas();
		var spriteName = this.GetSpriteName();

		// A null atlas or an empty name leaves the sprite's existing value in place.
		if(atlas != null)
		{
			uiSprite.atlas = atlas;
		}
		
		if(!string.IsNullOrEmpty(spriteName))
		{
			uiSprite.spriteName = spriteName;
		}

	}
	#endregion

	#region [Logic]
	UIAtlas GetAtlas()
	{
		switch(Config.i18n)
		{
		case Config.I18n.zhtw:
			return this.mAtlas_zhtw;
		case Config.I18n.zhcn:
			return this.mAtlas_zhcn;
		default:
			// Any other Config.i18n value throws here, before Start has changed the sprite.
			throw new System.NotSupportedException();
		}
	}

	string GetSpriteName()
	{
		switch(Config.i18n)
		{
		case Config.I18n.zhtw:
			return this.mSpriteName_zhtw;
		case Config.I18n.zhcn:
			return this.mSpriteName_zhcn;
		default:
			throw new System.NotSupportedException();
		}
	}
	#endregion
}
