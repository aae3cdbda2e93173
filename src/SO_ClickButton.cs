/*
 * Turns mouse or touch input over the button's area into WAIT, TOUCH or MOVE, then CLICK states,
 * and reports each step through the base class delegates. A press, or a held drag entering the
 * area, counts only when touchDelegate returns true. Releasing inside while in TOUCH or MOVE fires
 * click, which also runs leave and resets the state to WAIT. Leaving the area, or lifting every
 * touch, calls leave on an active press.
 */
using UnityEngine;

public class SO_ClickButton: SO_BaseButton {
	public int bigMapIndex;
	public int smallMapIndex;
	public Animation link;
	
	void Start () {
		oldState = ButtonState.WAIT;		
		newState = ButtonState.WAIT;
	}
	public void click()
	{
		clickDelegate(this);
		leave();
	}
	public void leave()
	{
		leaveDelegate(this);
		reset();
	}
	public bool touch()
	{
		return touchDelegate(this);
	}
	private void reset(){
		newState = ButtonState.WAIT;
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing is polled while isParent is set; Android reads the touch list, and every other
		// platform reads the mouse.
		if(!isParent)
			if (Application.platform != RuntimePlatform.Android) {
				if(inArea(Input.mousePosition,gameObject)){
					if (Input.GetMouseButtonDown(0)) {
						if(touch())
							newState = ButtonState.TOUCH;
					}else if(Input.GetMouseButtonUp(0)){
						if(newState == ButtonState.TOUCH || newState == ButtonState.MOVE){
							newState = ButtonState.CLICK;
							click();
						}
					}else if(Input.GetMouseButton(0)){
						if(newState == ButtonState.WAIT)
							if(touch())
								newState = ButtonState.MOVE;
					}
				}else{
					if(newState == ButtonState.TOUCH || newState == ButtonState.MOVE)
					leave();
				}
			}else {
				if(Input.touchCount > 0){
					// isTouch records whether any touch this frame lies over the button; if none
					// does, an active press is ended through leave.
					isTouch = false;
					for(int i=0;i < Input.touches.Length;i++){
						Touch touch = Input.touches[i];
						if(inArea(touch.position,gameObject)){
							isTouch = true;
							if(touch.phase == TouchPhase.Began){
								if(newState == ButtonState.WAIT)
									if(this.touch())
										newState = ButtonState.TOUCH;
							}else if(touch.phase == TouchPhase.Moved){
								if(newState == ButtonState.WAIT)
									if(this.touch())
										newState = ButtonState.MOVE;
							}else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
								if(newState == ButtonState.TOUCH || newState == ButtonState.MOVE){
									newState = ButtonState.CLICK;
									click();
								}
							}
						}

					}
					if(!isTouch){
						if(newState == ButtonState.TOUCH || newState == ButtonState.MOVE)
							leave();
					}
				}
				else {
					if(newState == ButtonState.TOUCH || newState == ButtonState.MOVE)
						leave();
				}
			
		}
	}

}
