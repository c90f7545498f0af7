/*
 * Drives one item frame in the draw display. The frame and slice animators always play the same
 * clip together. SetItemFrame skins the meshes for an item: it picks an overlay texture for slice
 * or talent crystal items, a general or rare frame from kachaLight, and an item texture loaded
 * through the asset module. Being a coroutine, it ends only after that load. The ItemAmount
 * overload forwards its item.
 */
using UnityEngine;
using Packet;
using System.Collections;

public class KachaItemFrame : MonoBehaviour
{
    private const string ITEM_ANIM = "Item_ShowUp";
    private const string ITEM_END_ANIM = "Item_Idle";

    [SerializeField]
    private Animator itemFrameAni;

    [SerializeField]
    private Animator sliceFrameAni;

    [SerializeField]
    private SkinnedMeshRenderer itemFrameMesh;

    [SerializeField]
    private SkinnedMeshRenderer itemMesh;

    [SerializeField]
    private SkinnedMeshRenderer itemSliceMesh;

    [SerializeField]
    private Texture itemFrameGeneralTex;

    [SerializeField]
    private Texture itemFrameRareTex;

    [SerializeField]
    private Texture sliceTex;

	[SerializeField]
	private Texture talentCrystalTex;
    public void PlayItemFrameAnim_Start()
    {
        itemFrameAni.Play(ITEM_ANIM);
        sliceFrameAni.Play(ITEM_ANIM);
    }

    public void PlayItemFrameAnim_Idle()
    {
        itemFrameAni.Play(ITEM_END_ANIM);
        sliceFrameAni.Play(ITEM_END_ANIM);
    }

    public IEnumerator SetItemFrame(ItemAmount itemAmount)
    {
        yield return StartCoroutine(SetItemFrame(itemAmount.item));
    }

	public IEnumerator SetItemFrame(ItemData itemData)
    {
        // 碎片
		if (itemData.IsSlice())
        {
            itemSliceMesh.enabled = true;
            // Writing through .material gives this renderer its own material instance, so other
            // renderers that share the asset keep their texture.
            itemSliceMesh.material.mainTexture = sliceTex;
        }
		else if (itemData.IsTalentCrystal ())
		{
			itemSliceMesh.enabled = true;
			itemSliceMesh.material.mainTexture = talentCrystalTex;
		}
        else
        {
            itemSliceMesh.enabled = false;
        }
        
		// A kachaLight below 3 uses the general frame and 3 or more uses the rare one, so 2 is
		// general and 3 is rare.
		itemFrameMesh.material.mainTexture = itemData.kachaLight < 3 ? itemFrameGeneralTex : itemFrameRareTex;

        yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture>(itemData.spriteName, (Texture tex) =>
            {
                itemMesh.material.mainTexture = tex;
            }));
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
