/*
 * Virtual joystick that turns a drag on its base texture into one of four plane movement
 * directions, with W/A/S/D keys used instead off Android. findTransform attaches an SO_DragButton
 * to the base and registers this object as its handler, and dirInit then caches the base's pixel
 * center and radii. On Android each drag event calls setCenterPositioin with the dragging touch's
 * index, which moves the knob and calls planeMove. Leaving the button recenters the knob and stops
 * the plane.
 */
using UnityEngine;

public class CT_JoyStickDirection : SO_BaseUILogic {								//虚拟摇杆
	public SO_Controler controler;
	public GameObject joyStickBounds;
	public GameObject joyStickCenter;	
	public SO_DragButton boundsDragButton;
	public float LEFT_DISTANCE = 200f; 								//水平距离
	public float DOWN_DISTANCE = 150f;
	/// <summary>
	/// Copied into the drag button by findTransform, so a touch registers anywhere within twice the
	/// base radius, not only inside the drawn base.
	/// </summary>
	private int times = 2;
	private float radius;						//底座半径
	private float centerRadius;
	//鼠标或者手指在摇杆上时.
	public override void commonDragButton( SO_BaseButton obj ) {			
		// The drag button records which entry of Input.touches is on it, so the knob follows that
		// finger even when several touches are down.
		setCenterPositioin(((SO_DragButton)obj).touchIndex);
	}
	
	public override void commonLeaveButton( SO_BaseButton obj ) {			//当鼠标或者手指离开摇杆时
		// Only Android recenters here; on other platforms Update stops the plane whenever no
		// movement key is held.
		if( Application.platform == RuntimePlatform.Android ) {
			updateCenter();
		}
		
	}
	
	public override void commonTapButton( SO_BaseButton obj ) {				
	}
	
	public override bool commonTouchButton( SO_BaseButton obj ) {
		return true;
	}

	public void dirInit() {													//初始化
		// The position is in 0..1 screen units, so scaling by screen size gives pixels, e.g. x 0.1
		// on a 1280-wide screen gives 128.
		LEFT_DISTANCE = joyStickBounds.transform.position.x * Screen.width;	//获取他的屏幕横坐标.针对某宽的分辨率
		DOWN_DISTANCE = joyStickBounds.transform.position.y * Screen.height;//获取他的屏幕纵坐标
		// Half the texture's pixel width, in the same pixel units as touch positions.
		radius = joyStickBounds.guiTexture.pixelInset.width / 2;			//获取他的半径
		centerRadius = joyStickCenter.guiTexture.pixelInset.width / 2;
		
		init();
	}

	public override void findTransform() {
		boundsDragButton = (SO_DragButton) this.joyStickBounds.AddComponent(typeof(SO_DragButton));
		boundsDragButton.times = times;
		this.commonClickButtonDelegateSet(boundsDragButton);
	}

	public void planeMove(float diffX, float diffY) {
		SO_Plane so_plane = controler.so_plane;
		// The larger axis wins; equal magnitudes go vertical, e.g. a diff of (30, -40) gives DOWN
		// and (20, 20) gives UP.
		if(Mathf.Abs(diffX) > Mathf.Abs(diffY)) {
			if(diffX >= 0) {
				so_plane.moveWarplane(SO_Plane.DIRECTION.RIGHT);
			}else {
				so_plane.moveWarplane(SO_Plane.DIRECTION.LEFT);
			}
		}else {
			if(diffY >= 0) {
				so_plane.moveWarplane(SO_Plane.DIRECTION.UP);
			}else {
				so_plane.moveWarplane(SO_Plane.DIRECTION.DOWN);
			}
		}
	}

	public void updateCenter() {
		this.joyStickCenter.transform.position = this.joyStickBounds.transform.position;
		controler.so_plane.stopPlane();
	}

	public void setCenterPositioin(int index) {
		if( Application.platform == RuntimePlatform.Android ) {						//当为android平台时
			Touch touchOne = Input.touches[index];									
			// The Vector3 converts implicitly to Vector2, dropping z.
			Vector2 positionOne = new Vector3(touchOne.position.x, touchOne.position.y);	//转换点击位置的类型
			float diffX = positionOne.x - LEFT_DISTANCE;										//获取点击处的横坐标
			float diffY = positionOne.y - DOWN_DISTANCE;										//获取点击处的纵坐标
			// Compares squared lengths, so no square root is needed for a touch inside the base.
			if(diffX * diffX + diffY * diffY <= radius * radius) {							//当点击处的点在底座内时
				// Dividing by screen size converts pixels back to the 0..1 units the knob's
				// transform uses.
				joyStickCenter.transform.position = new Vector3(positionOne.x / Screen.width, positionOne.y / Screen.height);
				planeMove(diffX, diffY);
			}else {			//当点击处在底座外,中心按钮保持在底座的边界上
				// Scales the offset down onto the rim, e.g. radius 50 and diff (60, 80) give
				// length 100, k 0.5, and a knob offset of (30, 40).
				float k = radius / Mathf.Sqrt(diffX * diffX + diffY * diffY);			
				float x = k * diffX;
				float y = k * diffY;
				joyStickCenter.transform.position = new Vector3((x + LEFT_DISTANCE) / Screen.width, (y + DOWN_DISTANCE) / Screen.height);	//转换坐标
				planeMove(x, y);
			}
		}
	}
	private void Update() {
		// Keys are checked in order A, D, W, S, so only the first held one moves the plane each
		// frame.
		if( Application.platform != RuntimePlatform.Android ) {					//当平台不等于android时
			if (Input.GetKey (KeyCode.A)) {											//当点击a键
				controler.so_plane.moveWarplane(SO_Plane.DIRECTION.LEFT);			//向左
			}else if(Input.GetKey(KeyCode.D)) {										//当点击d键
				controler.so_plane.moveWarplane(SO_Plane.DIRECTION.RIGHT);			//向右
			}else if(Input.GetKey(KeyCode.W)) {
				controler.so_plane.moveWarplane(SO_Plane.DIRECTION.UP);
			}else if(Input.GetKey(KeyCode.S)) {
				controler.so_plane.moveWarplane(SO_Plane.DIRECTION.DOWN);
			}else {
				controler.so_plane.stopPlane();
			}
		}
	}
}
