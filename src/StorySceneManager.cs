/*
 * Loads the background textures for a list of story steps, then, for each step, shows that step's
 * background and runs its comma-separated scene effects as parallel coroutines. Preload must have
 * run before ShowScene, because SetBg reads the dictionary that Preload builds. Init resets the
 * effect counter and the visual state both before preloading and before each scene. The effect
 * coroutines share playingEffectCount: each one calls AnimEnd when it finishes. When the count
 * drops to zero, End reports SceneEnd back to StorySystem.Inst.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;

public class StorySceneManager : MonoBehaviour
{
    /// <summary>背景動畫Clip名稱</summary>
    const string MOVE_ANIM_NAME            = "StorySceneGo";
    /// <summary>震動動畫Clip名稱</summary>
    const string SHAKE_ANIM_NAME           = "StorySceneShock";
    /// <summary>背景動畫播放時間</summary>
    const float  MOVE_ANIM_LENGTH          = 4f;
    /// <summary>光源動畫「最大」播放時間</summary>
    const float  FLARE_ANIM_LENGTH         = 1.35f;
    /// <summary>震動動畫播放時間</summary>
    const float  SHAKE_ANIM_LENGTH         = 1.08f;
    /// <summary>背景變色時間</summary>
    const float  DARKEN_ANIM_LENGTH        = 1f;
    /// <summary>速度線動畫播放時間</summary>
    const float  SPEED_LINE_ANIM_LENGTH    = 0f;
    /// <summary>閃光效果播放時間</summary>
    const float  WHITE_LIGHT_ANIM_LENGTH   = 1.5f;
    /// <summary>轉場效果播放時間</summary>
    const float  CHANGE_EFFECT_ANIM_LENGTH = 1.32f;
    
    /// <summary>背景圖</summary>
    Dictionary<string, Texture> bgTextures;
    
    [SerializeField] UITexture[]               bgs;              // 場景圖片
    [SerializeField] Animator                  sceneAnimator;    // 場景動畫控制器
    [SerializeField] UISprite                  speedLine;        // 速度線
    [SerializeField] GameObject                whiteLight;       // 閃光
    [SerializeField] GameObject                changeEffect;     // 轉場效果
    [SerializeField] RuntimeAnimatorController moveAnim;         // 背景動畫(Mover Animation Controller)
    [SerializeField] RuntimeAnimatorController shakeAnim;        // 震動動畫(Mover Animation Controller)
    [SerializeField] GameObject                flareAnim;        // 光源動畫(因光源動畫_內建ParticleSystem，故無需Mover Animator)

    /// <summary>
    /// Number of effects of the current scene still running. PlayAnim sets it and AnimEnd counts it
    /// down.
    /// </summary>
    int      playingEffectCount;                                  // 當前播放效果數量
    /// <summary>
    /// Init restores bgs[0] to this colour. PlayDarken tweens toward darkenColor, and
    /// PlayBlackAlpha jumps to it with no fade.
    /// </summary>
    Color    normalColor = new Color32(128, 128, 128, 255);       // 預設背景色
    Color    darkenColor = new Color32(90, 90, 90, 255);          // 黑暗背景色
    /// <summary>
    /// Created on first use from sceneShder and shared by every entry in bgs, so one SetTexture
    /// call changes all backgrounds at once.
    /// </summary>
    Material sceneMat;                                            // 場景材質
    [SerializeField] Shader sceneShder;				                    // shader

    /// <summary>
    /// Keeps only bg ids that IsFieldNull accepts and removes repeats before queuing them. For bg
    /// values "a", "a", "-1" and "b", only "a" and "b" are loaded.
    /// </summary>
    public IEnumerator Preload(StoryData[] storyDataList)
    {
        Init();
        
        // 讀取場景背景圖
        bgTextures = new Dictionary<string, Texture>();
        var assetModule = TeldatiaModuleManager.assetModule;
        var work       = assetModule.CreateWork();         // 取得讀取管理者
        var assetIds = storyDataList.Where(x => !StorySystem.IsFieldNull(x.bg)).Select(x => x.bg);       // 取得所有 背景圖路徑列
        var ids      = assetIds.Distinct();                             // 將 背景圖路徑列 去除 Duplicate Values
        foreach (var id in ids) work.Add(id);                           // 將 路徑 加入 讀取管理者
        // The wait runs as a coroutine on TeldatiaThread.inst rather than on this component.
        yield return TeldatiaThread.inst.StartCoroutine(work.Wait());       // 非同步等待 資源 下載完畢
        // Iterates work.list rather than ids. Dictionary.Add throws if the same id appears twice
        // in that list.
        foreach (var id in work.list)
        {
            var asset = work.Load<Texture>(id);
            bgTextures.Add(id, asset);      // 將 背景圖 加入 Dictionary
        }
        StorySystem.Log("StorySceneManager.Preload()：預載場景結束！共有「" + bgTextures.Count + "」張背景圖！");
    }
    /// <summary>
    /// Completion is not returned here: it arrives later through End, or right away inside this
    /// call when the step has no effects.
    /// </summary>
    public void ShowScene(StoryData storyData)
    {
        Init();
        SetBg(storyData);
        PlayAnim(storyData);
    }

    void Init()
    {
        playingEffectCount         = 0;
        bgs[0].color               = normalColor;
        // The chained assignment zeroes both the local position and the rotation of the first
        // background, undoing any Move or Shake offset left from the previous step.
        bgs[0].transform.localPosition = bgs[0].transform.eulerAngles = Vector3.zero;
        speedLine.gameObject.SetActive(false);
        whiteLight.SetActive(false);
        changeEffect.SetActive(false);
        flareAnim.SetActive(false);
        // Removing the controller stops any move or shake animation still attached from the
        // previous scene.
        sceneAnimator.runtimeAnimatorController = null;
    }
    void SetBg(StoryData storyData)
    {
        // When the texture was not preloaded, the step keeps whatever texture the shared material
        // already holds.
        if (!bgTextures.ContainsKey(storyData.bg))
        {
            TeldatiaDebug.LogWarning("StorySceneManager.SetBg()：程式並未預載Texture「" + storyData.bg + "」！");
            return;
        }
        if (sceneMat == null)
        {
            sceneMat = new Material(sceneShder);
            foreach (var item in bgs)
            {
                item.material = sceneMat;
            }
        }
        sceneMat.SetTexture("_MainTex", bgTextures[storyData.bg]);
    }
    void PlayAnim(StoryData storyData)
    {
        // Splits on commas with no trimming, so "Move,Shake" gives two effects and a count of 2.
        string[] sceneEffects = StorySystem.IsFieldNull(storyData.sceneEffect) ? null : storyData.sceneEffect.Split(',');       // 取得 表演場景 效果「複數」
        if (sceneEffects == null)
        {
            // With no effects, SceneEnd is reported synchronously, inside ShowScene itself.
            End();
            return;
        }
        // The count must be set before any coroutine starts. Idle, WhiteAlpha and BlackAlpha call
        // AnimEnd before their first yield, which runs inside StartCoroutine. For "Idle,Move",
        // Idle drops the count from 2 to 1 immediately, and Move drops it to 0 after 4 seconds,
        // which fires End.
        playingEffectCount = sceneEffects.Length;       // 計算 播放效果數量：供結束時判斷
        foreach (var sceneEffect in sceneEffects)       // 每一個 表演場景 效果
        {
            // Enum.Parse throws for a name that is not in SceneStatus, so the default branch only
            // catches defined values that have no case here.
            StoryEnum.SceneStatus sceneEffectStatus = (StoryEnum.SceneStatus)System.Enum.Parse(typeof(StoryEnum.SceneStatus), sceneEffect);         // 將 表演場景 轉換 成enum列舉
            switch (sceneEffectStatus)
            {
                case StoryEnum.SceneStatus.Idle:                StartCoroutine(PlayIdle());                     break;
                case StoryEnum.SceneStatus.Move:                StartCoroutine(PlayMove());                     break;
                case StoryEnum.SceneStatus.Flare:               StartCoroutine(PlayFlare());                    break;
                case StoryEnum.SceneStatus.Shake:               StartCoroutine(PlayShake());                    break;
                case StoryEnum.SceneStatus.Brighten:            StartCoroutine(PlayBrighten());                 break;
                case StoryEnum.SceneStatus.Darken:              StartCoroutine(PlayDarken());                   break;
                case StoryEnum.SceneStatus.WhiteAlpha:          StartCoroutine(PlayWhiteAlpha());               break;
                case StoryEnum.SceneStatus.BlackAlpha:          StartCoroutine(PlayBlackAlpha());               break;
                case StoryEnum.SceneStatus.WhiteSpeedLine:      StartCoroutine(PlayWhiteSpeedLine());           break;
                case StoryEnum.SceneStatus.BlackSpeedLine:      StartCoroutine(PlayBlackSpeedLine());           break;
                case StoryEnum.SceneStatus.ChangeEffect:        StartCoroutine(PlayChangeEffect());             break;
                default: throw new System.NotSupportedException("尚未定義 status 類型：" + sceneEffect);
            }
        }
    }
    IEnumerator PlayIdle()
    {
        AnimEnd();
        yield return null;
    }

    IEnumerator PlayMove()
    {
        sceneAnimator.runtimeAnimatorController = moveAnim;     // 套上動畫控制器
        sceneAnimator.Play(MOVE_ANIM_NAME);         // 播放動畫
        // Waits a fixed time rather than checking the animator state, so MOVE_ANIM_LENGTH has to
        // match the clip.
        yield return new WaitForSeconds(MOVE_ANIM_LENGTH);       // 等效果播完
        sceneAnimator.runtimeAnimatorController = null;         // 還回 Mover Animator
        AnimEnd();
    }
    IEnumerator PlayFlare()
    {
        flareAnim.SetActive(true);
        yield return new WaitForSeconds(FLARE_ANIM_LENGTH);
        flareAnim.SetActive(false);
        AnimEnd();
    }
    IEnumerator PlayShake()
    {
        sceneAnimator.runtimeAnimatorController = shakeAnim;        // 套上動畫控制器
        sceneAnimator.Play(SHAKE_ANIM_NAME);
        yield return new WaitForSeconds(SHAKE_ANIM_LENGTH);
        sceneAnimator.runtimeAnimatorController = null;
        AnimEnd();
    }
    IEnumerator PlayBrighten()
    {
        whiteLight.SetActive(true);     // 播放閃光
        yield return new WaitForSeconds(WHITE_LIGHT_ANIM_LENGTH);
        whiteLight.SetActive(false);    // 關閉閃光
        AnimEnd();
    }
    IEnumerator PlayDarken()
    {
        // The tween and the wait share DARKEN_ANIM_LENGTH, so AnimEnd fires as the colour reaches
        // darkenColor.
        HOTween.To(bgs[0], DARKEN_ANIM_LENGTH, new TweenParms().Prop("color", darkenColor).Ease(EaseType.EaseInQuad));    // 變暗
        yield return new WaitForSeconds(DARKEN_ANIM_LENGTH);
        AnimEnd();
    }
    IEnumerator PlayWhiteAlpha()
    {
        bgs[0].color = Color.white;     // 設定為 白色 無透明度
        AnimEnd();
        yield return null;
    }
    IEnumerator PlayBlackAlpha()
    {
        bgs[0].color = darkenColor;     // 將 背景色 設為黑色 無流暢變化
        AnimEnd();
        yield return null;
    }
    IEnumerator PlayWhiteSpeedLine()
    {
        speedLine.gameObject.SetActive(true);
        speedLine.color = Color.white;
        // With a length of 0, WaitForSeconds resumes on the next frame. The speed line stays
        // visible until the next Init hides it.
        yield return new WaitForSeconds(SPEED_LINE_ANIM_LENGTH);        // 等動畫播完
        AnimEnd();
    }
    IEnumerator PlayBlackSpeedLine()
    {
        speedLine.gameObject.SetActive(true);
        speedLine.color = Color.black;
        yield return new WaitForSeconds(SPEED_LINE_ANIM_LENGTH);        // 等動畫播完
        AnimEnd();
    }
    IEnumerator PlayChangeEffect()
    {
        changeEffect.SetActive(true);
        yield return new WaitForSeconds(CHANGE_EFFECT_ANIM_LENGTH);
        changeEffect.SetActive(false);
        AnimEnd();
    }
    /// <summary>
    /// Effects may finish in any order. Whichever call brings the count to zero or below triggers
    /// End.
    /// </summary>
    void AnimEnd()
    {
        playingEffectCount--;
        if (playingEffectCount <= 0) End();
    }
    void End()
    {
        StorySystem.Inst.SetStatus(StorySystem.StoryStatus.SceneEnd);
    }

}
