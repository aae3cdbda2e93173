/*
 * Circular GUI button that each frame tests the mouse (off Android) or every touch (on Android)
 * against its area and reports drag or leave through the delegates of SO_BaseButton. It keeps
 * newState and the index of the dragging touch for the handler to read.
 */
using UnityEngine;

public class SO_DragButton : SO_BaseButton {								//可拖动按钮
	public float times;														//有效范围相对半径的倍数
	public int touchIndex;													//当前拖动的触摸点序号

	public void drag() {
		dragDelegate(this);
	}

	public bool inArea(Vector2 position, GameObject mArea) {				//判断位置是否在区域内
		float centerX = mArea.transform.position.x * Screen.width;
		float centerY = mArea.transform.position.y * Screen.height;
		float areaRadius = mArea.guiTexture.pixelInset.width / 2;
		float diffX = position.x - centerX;
		float diffY = position.y - centerY;
		// Strict less-than on squared distances, scaled by times, e.g. a 100-pixel-wide texture
		// with times 2 accepts points under 100 pixels from the center.
		return diffX * diffX + diffY * diffY < areaRadius * areaRadius * times * times;
	}

	public void leave() {
		leaveDelegate(this);
	}

	public bool touch() {
		return touchDelegate(this);
	}

	private void Update() {
		if( Application.platform != RuntimePlatform.Android ) {				//非android平台使用鼠标
			if(inArea(Input.mousePosition, this.gameObject)) {
				if(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)) {
					newState = SO_BaseButton.ButtonState.DRAG;
					touchIndex = 0;
					drag();
				}
				if(Input.GetMouseButtonUp(0)) {
					if(newState == SO_BaseButton.ButtonState.TOUCH || newState == SO_BaseButton.ButtonState.DRAG) {
						leave();
						newState = SO_BaseButton.ButtonState.WAIT;
					}
				}
			}else {
				// Fires every frame the pointer is outside, not only when it first leaves.
				leave();
				newState = SO_BaseButton.ButtonState.WAIT;
			}
		}else if(Input.touchCount > 0) {										//android平台使用触摸
			isTouch = false;
			// Every touch inside the area calls drag, so with several touches the last one in the
			// array ends up in touchIndex.
			for(int i = 0; i < Input.touches.Length; i ++) {
				Touch touchOne = Input.touches[i];
				if(inArea(touchOne.position, this.gameObject)) {
					isTouch = true;
					if(touchOne.phase == TouchPhase.Began || touchOne.phase == TouchPhase.Moved || touchOne.phase == TouchPhase.Stationary) {
						newState = SO_BaseButton.ButtonState.DRAG;
						touchIndex = i;
						drag();
					}else if(touchOne.phase == TouchPhase.Canceled || touchOne.phase == TouchPhase.Ended) {
						if(newState == SO_BaseButton.ButtonState.DRAG) {
							leave();
							newState = SO_BaseButton.ButtonState.WAIT;
						}
					}
				}
			}
			// isTouch stays false only when no touch is inside the area this frame.
			if(!isTouch) {
				leave();
				newState = SO_BaseButton.ButtonState.WAIT;
			}
		}else {
			// With no touches at all, leave fires each frame.
			leave();
			newState = SO_BaseButton.ButtonState.WAIT;
		}
	}
}
