using UnityEngine;
using System.Collections.Generic;
using Packet;

/// <summary>
/// HUD Text顯示管理
/// </summary>
public class HUDTextManager : MonoBehaviour
{
    /// <summary>
    /// HUDTextPrefab
    /// </summary>
    public GameObject HUDTextPrefab;

    /// <summary>
    /// 指定HUD Text資料
    /// </summary>
    private IDictionary<int, HUDText> list;

    /// <summary>
    /// Every interval time, check list's target is missing.
    /// </summary>
    [Header("Every interval time, check list's target is missing")]
    public float interval = 2;

    /// <summary>
    /// Counting time when running.
    /// </summary>
    private float elapsedTime;

    /// <summary>
    /// Damage value color.
    /// </summary>
    public Color damageValueColor = Color.red;

    /// <summary>
    /// HUD文字顯示停留時間
    /// </summary>
    public float stayDuration;

    /// <summary>
    /// HUDTextManager實例
    /// </summary>
    public static HUDTextManager Instance { get; private set; }

    /// <summary>
    /// Runs once at script initialize.
    /// </summary>
    void Awake()
    {
        // Whichever instance wakes last becomes Instance.
        Instance = this;
        name = GetType().Name;
    }

    /// <summary>
    /// Runs once before the first frame update.
    /// </summary>
    void Start()
    {
        // A HUD root is required. Without one the component removes itself and list is never
        // created.
        if (HUDRoot.go == null)
        {
            Debug.LogError("HUD Root must be exist. Component/NGUI/Examples/HUD Root");
            Destroy(this);
            return;
        }

        // Starting at interval means the first sweep happens one full interval after start.
        elapsedTime = interval;
        list = new Dictionary<int, HUDText>();
    }

    /// <summary>
    /// Runs every frame.
    /// </summary>
    void Update()
    {
        elapsedTime -= Time.deltaTime;
        if (elapsedTime <= 0)
        {
            // Keys are collected first and removed after the loop, because removing from a
            // Dictionary while enumerating it throws.
            List<int> lostKeys = new List<int>();

            foreach (int key in list.Keys)
            {
                HUDText hudText = list[key];
                Transform target = hudText.GetComponent<UIFollowTarget>().target;

                // Unity's null check is also true for destroyed objects, so entries whose target
                // was destroyed are swept.
                if (target == null)
                {
                    lostKeys.Add(key);
                }
            }

            foreach (int key in lostKeys)
            {
                list.Remove(key);
            }

            elapsedTime = interval;
        }
    }

    /// <summary>
    /// 顯示HUD文字
    /// </summary>
    /// <param name="target">指定的物件</param>
    /// <param name="message">顯示的文字內容</param>
    /// <param name="color">文字顯示顏色</param>
    /// <param name="stayDuration">停留時間</param>
    private void ShowHUDText(GameObject target, object message, Color color, float stayDuration)
    {
        // Entries are keyed by the target's hash code, so repeated numbers on the same object
        // reuse one HUDText.
        int key = target.GetHashCode();
        HUDText hudText = list.ContainsKey(key) ? list[key] : null;

        if (hudText == null)
        {
            GameObject goHUDText = NGUITools.AddChild(HUDRoot.go, HUDTextPrefab);
            hudText = goHUDText.GetComponent<HUDText>();

            UIFollowTarget uiFollowTarget = goHUDText.AddComponent<UIFollowTarget>();
            uiFollowTarget.target = target.transform;
            // Requires an object tagged GameCamera in the scene.
            uiFollowTarget.gameCamera = GameObject.FindGameObjectWithTag("GameCamera").GetComponent<Camera>();

            list.Add(key, hudText);
        }

        hudText.Add(message, color, stayDuration);
    }

    /// <summary>
    /// 播放傷害跳躍數字
    /// </summary>
    /// <param name="target">指定目標</param>
    /// <param name="damage">傷害值</param>
    public void PlayDamageNumber(GameObject target, int damage)
    {
        ShowHUDText(FindBeatenRoot(target), damage.ToString(), damageValueColor, stayDuration);
    }

    /// <summary>
    /// 播放回血跳躍數字
    /// </summary>
    /// <param name="target">指定目標</param>
    /// <param name="healPoint">回復血量</param>
    public void PlayHealNumber(GameObject target, int healPoint)
    {
        ShowHUDText(FindBeatenRoot(target), healPoint.ToString(), Color.green, stayDuration);
    }

    /// <summary>
    /// 播放回SP跳躍數字
    /// </summary>
    /// <param name="target">指定目標</param>
    /// <param name="healPoint">回復SP</param>
    public void PlaySpNumber(GameObject target, int healPoint)
    {
        ShowHUDText(FindBeatenRoot(target), healPoint.ToString(), Color.yellow, stayDuration);
    }

    /// <summary>
    /// 找到BeatenRoot
    /// </summary>
    /// <param name="target">指定目標</param>
    private GameObject FindBeatenRoot(GameObject target)
    {
        // Numbers attach to a child named "Beaten Root" when one exists, otherwise to the target
        // itself. The dictionary key then comes from that child.
        Transform beatenRoot = target.transform.FindChild("Beaten Root");
        return beatenRoot == null ? target : beatenRoot.gameObject;
    }
}
