/*
 * Extends UIEventListener to detect long presses. Start hooks press and drag, and Update times a
 * held press. After 0.12 seconds it fires onLongPress(true), and release fires onLongPress(false).
 * After a long press, the click that follows is swallowed by swapping onClick for a moment.
 */
using UnityEngine;

public class LongPressListener : UIEventListener 
{
		#region 参数

		public delegate void OnLongPress(GameObject button, bool isPress);

		public OnLongPress onLongPress;

		/// <summary>
		/// 点击事件
		/// </summary>
		private VoidDelegate onClickOrigin;

		/// <summary>
		/// 是否按下
		/// </summary>
		private bool isPress = false;
		
		/// <summary>
		/// stay时间
		/// </summary>
		private float pressTime = 0;
		
		/// <summary>
		/// 是否触发
		/// </summary>
		private bool isPressTrigger = false;
		
		/// <summary>
		/// 触发时间
		/// </summary>
		private float pressTriggerTime = 0;

		/// <summary>
		/// 标记长按是进行状态 若进行则执行第一次回调
		/// </summary>
		private bool isLongPressing = false;

		#endregion

		#region 方法
		protected virtual void Start ()
		{
				// This replaces any onPress or onDrag assigned earlier, so callers hook onClick or
				// onLongPress instead.
				this.onPress = new BoolDelegate (OnButtonPressed);
				this.onDrag = new VectorDelegate (OnLongDrag);
				this.pressTriggerTime = 0.12f;
		}
		
		private void Update ()
		{
				if (this.isPress) {
						// The check comes before the add. At 60 fps, about 0.0167 s a frame,
						// pressTime passes 0.12 after eight frames, and the long press fires on
						// the ninth.
						if (pressTime < pressTriggerTime) {
								this.pressTime += Time.deltaTime;
						} else if (!this.isPressTrigger) {
								// A one-shot handler takes the place of onClick, so the click
								// raised on release never reaches the caller's handler.
								this.onClick = OnButtonClick;
								this.isPressTrigger = true;

								if (this.onLongPress != null) {
										this.isLongPressing = true;
										this.onLongPress (this.gameObject, true);
								}
						}
				}
		}

		/// <summary>
		/// 背景按下
		/// </summary>
		/// <param name="button">按键</param>
		/// <param name="isPress">是否按下</param>
		private void OnButtonPressed (GameObject button, bool isPress)
		{
				if (isPress) {
						// The first press saves the caller's onClick. Later presses restore it in
						// case a long press left the swap in place.
						if (this.onClickOrigin == null) {
								this.onClickOrigin = this.onClick;
						} else {
								this.onClick = this.onClickOrigin;
						}
				} else {
						// This fires on every release while a listener is set, even when no long
						// press was triggered.
						if (this.onLongPress != null) {
								this.isLongPressing = false;
								this.onLongPress (this.gameObject, false);
						}
				}
				this.isPress = isPress;
				this.pressTime = 0;
				this.isPressTrigger = false;
		}
		
		/// <summary>
		/// 背景单击
		/// </summary>
		/// <param name="button">按钮按键.</param>
		private void OnButtonClick (GameObject button)
		{
				this.onClick = this.onClickOrigin;
		}

		/// <summary>
		/// 长拖动
		/// </summary>
		/// <param name="go">Go.</param>
		/// <param name="delta">Delta.</param>
		private void OnLongDrag (GameObject go, Vector2 delta)
		{
				//long drag 屏蔽该事件
				this.isPress = false;
				this.pressTime = 0;
				this.isPressTrigger = false;
		}

	    private void OnDisable(){

			// Only a long press that has started reports its end, so disabling mid-hold still
			// sends false.
			if (this.isLongPressing)
			{
				this.isPress = false;
				this.pressTime = 0;
				this.isPressTrigger = false;
				this.isLongPressing = false;
				this.onLongPress (this.gameObject, false);

			}

		}

		#endregion
}
