/*
 * Makes a quad match the pixel width and height of the country map texture. During play this
 * happens once in Awake; in the editor, through ExecuteInEditMode, it happens every frame. The
 * texture is also handed out on request.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CountryMap: MonoBehaviour
{
    [SerializeField]
    private Texture2D countryMapTex;
    [SerializeField]
    private Transform countryMapQuad;

    public Color CameraColor;

    private void Awake()
    {
        if(!Application.isPlaying) return;
        this.countryMapQuad.localScale = new Vector3(this.countryMapTex.width, this.countryMapTex.height, 1);
    }

    private void Update()
    {
        if(Application.isPlaying) return;

        // In the editor either field may still be unassigned, so the resize is skipped until both
        // are set.
        if(null == this.countryMapTex || null == this.countryMapQuad) return;

        this.countryMapQuad.localScale = new Vector3(this.countryMapTex.width, this.countryMapTex.height, 1);
    }

    /// <summary>
    /// 提供給GUIModule抓取國家底圖用
    /// </summary>
    /// <returns></returns>
    public Texture2D GetCountryMapTexture()
    {
       return countryMapTex;
    }
}
