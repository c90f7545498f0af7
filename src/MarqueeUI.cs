/*
 * Scrolls text labels across a clipped panel as a marquee, taking messages from a module that is
 * looked up lazily. OnEnable measures the panel width and starts ShowMessage. ShowMessage plays a
 * queued message its full repeat count, then uses Invoke to schedule the next check after a
 * configured interval. Each label is cloned from a hidden template and moved by a TweenPosition,
 * whose duration CreateMessage returns. ShowMessageEvent is a separate path that scrolls one given
 * string at once. OnDisable cancels the schedule and destroys the current labels.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 跑馬燈
/// </summary>
public class MarqueeUI : MonoBehaviour {
    /// <summary>
    /// 處理訊息
    /// </summary>
    private IMarqueeModule marqueeModule;

    [Tooltip("原始文字訊息設定的物件")]
    public UILabel defaultMessage;
    /// <summary>
    /// 使用過的訊息
    /// </summary>
    private GameObject usedMessage;
    /// <summary>
    /// 新的訊息
    /// </summary>
    private GameObject newMessage;
    /// <summary>
    /// 顯示的區域
    /// </summary>
    private float showDistance;
    private UIPanel showPanel;
    [Tooltip("跑馬燈顯示上層")]
    public GameObject MarqueeTop = null;
    /// <summary>
    /// This flag starts true, so ShowMessageNowEvent does nothing until OnEnable resets it. While
    /// it is true, further calls are ignored, so only one ShowMessage loop runs at a time.
    /// </summary>
    private bool isShowing = true;

    private string betweenMessage = "  ";
    [Tooltip("移動花費時間")]
    public float moveTime = 0.5f;

    //訊息會出現的Object
    protected List<GameObject> marList = new List<GameObject>();

    private IMarqueeModule MarModule 
    {
        get
        {
            if (marqueeModule == null)
            {
                marqueeModule = TeldatiaModuleManager.FindModule<MarqueeModule>();
            }
            return this.marqueeModule;
        }
    }

    void Awake()
    {
        if (defaultMessage != null)
        {
            defaultMessage.gameObject.SetActive(false);
        }

        //尋找顯示區域
        if (showPanel == null)
        {
            // The first UIPanel among the children, inactive ones included, becomes the area that
            // CreateMessage parents its labels under.
            var panels = gameObject.transform.GetComponentsInChildren<UIPanel>(true);
            if (panels.Length > 0)
            {
                showPanel = panels[0];
            }
        }

    }

	void Start () {
	}

    void OnDestroy()
    {
    }

    /// <summary>
    /// 顯示下一個訊息
    /// </summary>
    public void ShowMessageNowEvent()
    {
        if (isShowing)
        {
            return;
        }
        //打開自己父對象
        var parentObj = gameObject.transform.parent.gameObject;
        // A coroutine cannot start on an inactive object, so this object is activated first when
        // its parent is visible.
        if (parentObj.activeInHierarchy && !gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        isShowing = true;
        try
        {
            //無法開啟自己的Coroutine
            if (this.gameObject.activeInHierarchy)
                StartCoroutine(ShowMessage());
        }
        catch (MissingReferenceException e)
        {
            // If the object has already been destroyed, the exception is logged here instead of
            // propagating.
            TeldatiaDebug.Log(e.ToString());
        }
    }

    public IEnumerator ShowMessage()
    {
        //取得訊息
        var msg = MarModule.GetNextMessage();
        // The loop ends on a null or empty message, or one with no repeats left. The same message
        // object is shown again until its repeatCount reaches zero.
        while (msg != null && msg.Message != string.Empty && msg.repeatCount > 0)
        {
            if (MarqueeTop != null && !MarqueeTop.activeInHierarchy)
            {
                MarqueeTop.SetActive(true);
            }

            yield return new WaitForFixedUpdate();
            //啟動訊息
            var costTime = CreateMessage(msg.Message + betweenMessage);
            //等待移動顯示
            yield return new WaitForSeconds(costTime );
            //把上一次的訊息刪掉
            if (usedMessage != null)
            {
                // Only the label from the previous pass is destroyed, after the current one has
                // finished moving, so at most two labels exist at once.
                NGUITools.DestroyImmediate(usedMessage);
                usedMessage = null;
            }
            if (newMessage != null)
            {
                usedMessage = newMessage;
            }
            msg.repeatCount--;
        }
        // Invoke takes the method's name as a string. The next check runs after the
        // MARQUEE_INTERVAL_TIME parameter, in seconds.
        base.Invoke(((Action)ShowMessageNowEvent).Method.Name, (float)ParameterData.Find(ParameterEnum.MARQUEE_INTERVAL_TIME));
        isShowing = false;

        if (MarqueeTop != null)
        {
            MarqueeTop.SetActive(false);
        }
        
    }

    private float CreateMessage(string msg)
    {
        newMessage = NGUITools.AddChild(showPanel.gameObject, defaultMessage.gameObject);
        var label = newMessage.GetComponent<UILabel>();

        label.text = msg;
        label.MakePixelPerfect();

        newMessage.SetActive(true);
        newMessage.transform.position = defaultMessage.transform.position;

        var corners = label.worldCorners;
        // 目的地 = 現在Y, 起始點-Panel長度+Text長度
        var targetX = showDistance + (corners[2] - corners[1]).x;
        // moveTime divides the distance, so a larger value gives a shorter run. With a panel width
        // of 2, a label width of 1 and moveTime 0.5, the label moves 3 units over 6 seconds.
        var targetTime = targetX / moveTime;
        //塞入直接是世界座標
        TweenPosition.Begin(newMessage, targetTime, newMessage.transform.position - new Vector3(targetX, 0), true);
        return targetTime;
    }

    /// <summary>
    /// 關閉時取消事件 & Coroutine
    /// </summary>
    public void OnDisable()
    {
        MarModule.RemoveMessageEvent(ShowMessageNowEvent);
        //刪除時 中斷Coroutine
        StopCoroutine(ShowMessage());
        //中斷訊息刪除最後的訊息
        Action<GameObject> DestroyMessage=(msgObj) => {
            if (msgObj != null)
            {
                NGUITools.DestroyImmediate(msgObj);
                msgObj = null;
            }
        };
        // Cancels the pending interval call that ShowMessage set up, then destroys both tracked
        // labels.
        CancelInvoke(((Action)ShowMessageNowEvent).Method.Name);
        DestroyMessage(usedMessage);
        DestroyMessage(newMessage);
    }

    public void OnEnable()
    {
        var corners = showPanel.worldCorners;
        //對面角的距離
        showDistance = (corners[2] - corners[1]).x;

        isShowing = false;
        //初始一次 運作
        ShowMessageNowEvent();
    }
    /// <summary>
    /// 播送訊息，享受後丟進陳列阿
    /// </summary>
    public void ShowMessageEvent(string marquee)
    {
        if (!GameObject.ReferenceEquals(this.gameObject,null) && !gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        //把訊息處理完
        StartCoroutine(MessageMoveDelete(marquee));
    }

    private IEnumerator MessageMoveDelete(string marquee)
    {
        var costTime = CreateMessage(marquee);
        // The label is kept in a local because newMessage is overwritten by any later
        // CreateMessage call.
        GameObject nowMar = newMessage;
        marList.Add(nowMar);
        //等待移動顯示
        yield return new WaitForSeconds(costTime );
        //把上一次的訊息刪掉
        if (nowMar != null)
        {
            marList.Remove(nowMar);
            NGUITools.DestroyImmediate(nowMar);

            // Each direct message removes only its own label, so the object deactivates after the
            // last one finishes.
            if (marList.Count <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }


    //自動創建一個Parent，按下一次即可
    [ContextMenu("調整結構")]
    public void ChangeStructure(){

        //如果已經存在 就不用擁有adjustment
        if (MarqueeTop != null)
        {
            return;
        }

        //1.產生一個物件 可以把下面的文件夾近來 Marqueee
        GameObject newBase = new GameObject("Marquee");
        //2.此物件改名為BackgraoundObj
        this.gameObject.name = this.gameObject.name + "Background";
        //3.物件放入Marquee
        newBase.transform.parent = gameObject.transform.parent;
        newBase.transform.localPosition = Vector3.zero;
        newBase.transform.localScale = Vector3.one;
        this.gameObject.transform.parent = newBase.transform;
        //4.赋予originalSize
        var newScript = newBase.AddComponent<MarqueeUI>();
        // Copies this component's declared fields and properties onto the new parent's component.
        // MarqueeTop is then pointed at this object and this component is removed, so the wrapper
        // parent drives the marquee.
        newScript = GetCopyOf(newScript, this);
        //手動控制 上層控制
        newScript.MarqueeTop = this.gameObject;

        DestroyImmediate(this);
    }

    public T GetCopyOf<T>(Component comp, T other) where T : Component
    {
        Type type = comp.GetType();
        // Returns null unless both components have exactly the same runtime type.
        if (type != other.GetType()) return null; // type mis-match
        // DeclaredOnly limits the copy to members declared on the concrete type, not inherited
        // ones.
        System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
        var Props = type.GetProperties(flags);

        foreach (var Prop in Props)
        {
            if (Prop.CanWrite)
            {
                try
                {
                    Prop.SetValue(comp, Prop.GetValue(other, null), null);
                }
                catch { }
            }
        }


        var Fields = type.GetFields(flags);
        foreach (var Field in Fields)
        {
            Field.SetValue(comp, Field.GetValue(other));
        }

        return comp as T;
    }
}
