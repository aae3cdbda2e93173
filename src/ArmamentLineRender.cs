/*
 * Draws a ribbon trail as a mesh on a separate, unparented "Trail" object, built from a ring
 * buffer of POINT_LENGTH samples of the _base and _tip positions. Each Update adds or moves the
 * newest sample and expires samples older than _lifeTime. It then collects the live ones from
 * oldest to newest and builds a quad strip tinted and widened by _colors and _sizes over each
 * sample's age. That strip is finally resampled into exactly POINT_LENGTH evenly spaced columns
 * before being written to the mesh. OnEnable and OnDisable clear the mesh and switch the trail
 * object with this one, since it is not a child.
 */
using UnityEngine;

public class ArmamentLineRender : MonoBehaviour
{
	// This scripts builds a trail using meshes
	
	// Attach this script to a GameObject that you move around
	
	// You want to add a trail to.
	
	public Material _material;
	/// <summary>
	/// Gradient over a sample's age: the first entry at creation, the last at _lifeTime; empty or
	/// null gives white fading to clear.
	/// </summary>
	public Color[] _colors;
	/// <summary>
	/// Extension factor over age: each edge is pushed out by half of it times the base-to-tip
	/// vector, so 1 makes the ribbon twice the base-tip length and 0 keeps it exact.
	/// </summary>
	public float[] _sizes;
	public Transform _base;
	public Transform _tip;
	public float _lifeTime = 1f;
	/// <summary>
	/// Squared before comparing with All_Powerful_Func.getDistance, so 0.1 becomes a threshold of
	/// 0.01.
	/// </summary>
	public float _minVertexDistance = 0.1f;
	//points position store area
	public int POINT_LENGTH = 7;
	/// <summary>
	/// When false, every vertex alpha is forced to 1 and only the colour changes.
	/// </summary>
	public bool isAlphaChange=true;
	
	[System.Serializable]
	public class Point
	{
		public float timeCreated;
		public Vector3 basePosition;
		public Vector3 tipPosition;
		/// <summary>
		/// Slots are reused, never reallocated; this flag alone marks a slot as live.
		/// </summary>
		public bool isExist;
	}
	//points position store area
	private Point[] _pointsArray;
	/// <summary>
	/// Slot of the newest sample, -1 before the first one; getNewPoint advances it, and resetPoint
	/// leaves it unchanged.
	/// </summary>
	private int nowPointLength = -1;
	/// <summary>
	/// Where the object stood when the last sample was added; moving the newest sample does not
	/// update it.
	/// </summary>
	private Vector3 _lastPosition;
	private GameObject _o;
	private Mesh _trailMesh;

	//points position store area
	public int getLength()
	{
		int len = 0;
		for(int i = 0; i < POINT_LENGTH; i++)
		{
			if(_pointsArray[i] != null && _pointsArray[i].isExist)
			{
				len++;
			}
		}
        return len;
	}
	//points position store area
	public Point getNewPoint()
	{
		// Wraps cyclically: with 7 slots, 6 goes to 0. Update only calls it while fewer than
		// POINT_LENGTH slots are live.
		if(nowPointLength < POINT_LENGTH-1)
		{
			nowPointLength++;
		}
		else
		{
			nowPointLength = 0;
		}
        return _pointsArray[nowPointLength];
	}
	//points position store area
	public Point getNowPoint()
	{
		return _pointsArray[nowPointLength];
	}
	//points position store area
	Point[] tmpPoint;
	int tmpPointLen = 0;
	/// <summary>
	/// Scans one lap starting after the newest slot, so the live samples come out oldest first.
	/// With 7 slots, newest 2 and live slots 5, 6, 0, 1 and 2, the result is [5, 6, 0, 1, 2].
	/// Entries past tmpPointLen are leftovers.
	/// </summary>
	public Point[] getUsePoint()
	{
		tmpPointLen = getLength();
		
		int tmp = 0;
		int last = nowPointLength;
		
		for(int pointIndex=0;pointIndex<tmpPointLen;pointIndex++)
		{
			tmp = last +1;
			
			while(tmp <= (POINT_LENGTH+nowPointLength))
			{
				if(_pointsArray[(tmp%POINT_LENGTH)].isExist)
				{
					tmpPoint[pointIndex] = _pointsArray[(tmp%POINT_LENGTH)];
					last = tmp;
					break;
				}
				tmp++;
			}
		}
        return tmpPoint;
	}
	
	/// <summary>
	/// Unclamped linear blend; a percent of 0 gives start and 1 gives end.
	/// </summary>
	public Color interpolation(Color start,Color end,float percent)
	{
		return (end-start)*percent + start;
	}
	public Vector3 interpolation(Vector3 start,Vector3 end, float percent)
	{
		return (end-start)*percent + start;
	}
	
	/// <summary>
	/// The trail object has no parent, so disabling this object would not hide it.
	/// </summary>
	void OnDisable(){
		if(_o!=null){
			_trailMesh.Clear();
			_o.active=false;
		}
    }
	
	
	/// <summary>
	/// On the first enable, Start has not run and _o is null, so nothing is touched. Later enables
	/// drop old samples so no segment is drawn from where the object was disabled.
	/// </summary>
	void OnEnable(){
		if(_o!=null){
			_trailMesh.Clear();
			_o.active=true;
			_lastPosition = transform.position;
			resetPoint();
		}
    }
	
	public void resetPoint()
	{
		for(int i=0;i<POINT_LENGTH;i++)
		{
			_pointsArray[i].isExist=false;
			tmpPoint[i] = null;
		}
		tmpPointLen = 0;
    }
	
	// Use this for initialization
	void Start ()
	{
		// Every buffer is sized from POINT_LENGTH here, so it must not change afterward. It must
		// also be at least 2, because the resampling divides by POINT_LENGTH - 1.
		_lastPosition = transform.position;
		
		_o = new GameObject("Trail");
		// The trail sits at the world origin with identity rotation and unit scale, so the
		// world-space sample positions can be used as mesh vertices directly.
		_o.transform.parent = null;
		_o.transform.position = Vector3.zero;
		_o.transform.rotation = Quaternion.identity;
		_o.transform.localScale = Vector3.one;
		_o.AddComponent(typeof(MeshFilter));
		_o.AddComponent(typeof(MeshRenderer));
		_o.renderer.material = _material;
		_trailMesh = new Mesh();
		_trailMesh.name = name + "TrailMesh";
        _o.GetComponent<MeshFilter>().mesh = _trailMesh;

		//points position store area
		_pointsArray = new Point[POINT_LENGTH];
		tmpPoint = new Point[POINT_LENGTH];
		for(int i = 0; i < _pointsArray.Length; i++)
		{			
			_pointsArray[i] = new Point();
		}
        // Raw strip with two vertices per live sample (base edge, then tip edge); only the first
        // tmpPointLen columns are filled each frame.
        newVertices = new Vector3[POINT_LENGTH * 2];
        newUV = new Vector2[POINT_LENGTH * 2];
		newTriangles = new int[(POINT_LENGTH-1) * 6];
        newColors = new Color[POINT_LENGTH * 2];

		//interporlation
        newVerticesInterpolation = new Vector3[POINT_LENGTH * 2];
        newUVInterpolation = new Vector2[POINT_LENGTH * 2];
		//(POINT_LENGTH-1)*6: each square has 2 triangles, each triangle has 3 indices.
		newTrianglesInterpolation = new int[(POINT_LENGTH-1) * 6];
        newColorsInterpolation = new Color[POINT_LENGTH * 2];

    }
	
	
	
	Vector3[] newVertices;

    Vector2[] newUV;

    int[] newTriangles;
	
    Color[] newColors;
	
	//interporlation
	Vector3[] newVerticesInterpolation;
	Vector2[] newUVInterpolation;
	//(POINT_LENGTH-1)*6: each square has 2 triangles, each triangle has 3 indices.
	int[] newTrianglesInterpolation;
	Color[] newColorsInterpolation;

	// Update is called once per frame
	void Update ()
	{
		//modify for points position area
		if (All_Powerful_Func.getDistance(_lastPosition, transform.position) > (_minVertexDistance*_minVertexDistance))
		{
			//new point
			bool isNewPoint = false;
			// While the buffer is full, no sample is added and _lastPosition stays put, so the
			// newest sample keeps following the object.
			if(getLength() < POINT_LENGTH)
			{
				isNewPoint = true;
			}
			
			if(isNewPoint)
			{
				Point tmpPoint = getNewPoint();
				tmpPoint.basePosition = _base.position;
			    tmpPoint.tipPosition = _tip.position;
			    tmpPoint.timeCreated = Time.time;
				tmpPoint.isExist = true;
			    
			    _lastPosition = transform.position;
			}
			else
			{//target already long
				getNowPoint().basePosition = _base.position;
			    getNowPoint().tipPosition = _tip.position;
			}
		}else if(getLength() > 0){//target not move
			// Keeps the head of the ribbon attached even when the object moves less than the
			// threshold.
			getNowPoint().basePosition = _base.position;
		    getNowPoint().tipPosition = _tip.position;
		}

		// Expiry is by age alone, which removes samples in the order they were created.
		for (int i = 0; i < POINT_LENGTH; i++)
		{
			if (_pointsArray[i] != null && Time.time - _pointsArray[i].timeCreated > _lifeTime)
			{
				_pointsArray[i].isExist = false;
			}
		}
				

		Point[] tmpAllPoint = getUsePoint();
		
		// A quad needs at least two live samples; otherwise the mesh is emptied.
		if(tmpPointLen>1)
		{
			for (int i = 0; i < tmpPointLen; i++)
			{
				Point tmppoint = tmpAllPoint[i];

				// Runs from 0 at creation to at most 1, since older samples were just expired.
				float lifePercent = (Time.time - tmppoint.timeCreated) / _lifeTime;

				Color startColor = Color.white;
				Color tmpColor = Color.Lerp(startColor, Color.clear, lifePercent);
				
				if(_colors != null && _colors.Length > 0)
				{
					
				    // With 3 colours and lifePercent 0.75: colorPercent 1.5, floor 1, ceil 2,
				    // weight 0.5, so halfway between entries 1 and 2. At lifePercent 0, the ceil
				    // is clamped up to 1 with weight 0, which gives entry 0. With one entry, the
				    // clamp yields 1 and the check below brings it back to 0.
				    float colorPercent = lifePercent * (_colors.Length-1);
				    float indexFloorf = Mathf.Floor(colorPercent);
				    float indexCeilf = Mathf.Clamp(Mathf.Ceil(colorPercent), 1f, _colors.Length-1);
				    float internalPercent = Mathf.InverseLerp(indexFloorf, indexCeilf, colorPercent);
					
					if (indexFloorf >= _colors.Length)
	                    indexFloorf = _colors.Length - 1;
					if (indexFloorf < 0)
	                    indexFloorf = 0;
                    
					if (indexCeilf >= _colors.Length)
	                    indexCeilf = _colors.Length - 1;
					if (indexCeilf < 0)
	                    indexCeilf = 0;
	
				    tmpColor = Color.Lerp(_colors[(int)indexFloorf], _colors[(int)indexCeilf], internalPercent);
				}
				
				float curveSize = 0f;

				if(_sizes != null && _sizes.Length > 0)
				{
				    // Same floor, ceil and weight lookup as the colours, over _sizes.
				    float sizePercent = lifePercent * (_sizes.Length-1);
				    float indexFloorf = Mathf.Floor(sizePercent);
				    float indexCeilf = Mathf.Clamp(Mathf.Ceil(sizePercent), 1f, (_sizes.Length-1));
				    float internalPercent = Mathf.InverseLerp(indexFloorf, indexCeilf, sizePercent);
				
					if (indexFloorf >= _sizes.Length)
	                    indexFloorf = _sizes.Length - 1;
					if (indexFloorf < 0)
	                    indexFloorf = 0;
                    
					if (indexCeilf >= _sizes.Length)
	                    indexCeilf = _sizes.Length - 1;
					if (indexCeilf < 0)
	                    indexCeilf = 0;
				
				    curveSize = Mathf.Lerp(_sizes[(int)indexFloorf], _sizes[(int)indexCeilf], internalPercent);
				}
				
				Vector3 tmpDirection = tmppoint.tipPosition - tmppoint.basePosition;
				
				newVertices[i * 2] = tmppoint.basePosition - tmpDirection * (curveSize * 0.5f);
				newVertices[i * 2 + 1] = tmppoint.tipPosition + tmpDirection * (curveSize * 0.5f);
				if(!isAlphaChange)
				{
					tmpColor = new Color(tmpColor.r,tmpColor.g,tmpColor.b,1.0f);	
				}
				newColors[i * 2] = newColors[i * 2 + 1] = tmpColor;
				
				// u runs from 0 to (n-1)/n and does not reach 1: with 4 samples it is 0, 0.25, 0.5
				// and 0.75.
				float uvPercent = (float)i/(float)tmpPointLen;
				
				newUV[i * 2] = new Vector2(uvPercent, 0f);
				newUV[i * 2 + 1] = new Vector2(uvPercent, 1f);
			
				// Joins column i-1 to column i with two triangles; for i = 1 they are (0,1,2) and
				// (3,2,1).
				if (i > 0)
				{
					newTriangles[(i - 1) * 6] = (i * 2) - 2;
	                newTriangles[(i - 1) * 6 + 1] = (i * 2) - 1;
	                newTriangles[(i - 1) * 6 + 2] = (i * 2);
	
	                newTriangles[(i - 1) * 6 + 3] = (i * 2) + 1;
	                newTriangles[(i - 1) * 6 + 4] = (i * 2);
	                newTriangles[(i - 1) * 6 + 5] = (i * 2) - 1;
					
				}
			}
			
			//interporlation
			float distributePointQuntity = (float)(tmpPointLen-1)/(float)(POINT_LENGTH-1);
			// Starting one step below zero makes the first sample land on column 0. The step
			// spreads POINT_LENGTH samples over columns 0 to tmpPointLen-1: with 4 live samples
			// and 7 slots the step is 0.5, giving 0, 0.5, 1, …, 3.
			float index = -distributePointQuntity;
			for(int i = 0; i < POINT_LENGTH; i++)
			{
				index = index + distributePointQuntity;
				int tmpajj;
				int tmp6667; 
				float interpolationMultiplier = 0;
				interpolationMultiplier = index - (int)index;
				// A whole nonzero index uses the segment ending there with weight 1, so the final
				// sample at tmpPointLen-1 reads that column instead of the one after it.
				if(interpolationMultiplier == 0&&index!=0)
				{
					tmpajj = (int)index-1;
					tmp6667 = (int)index;
					interpolationMultiplier = 1;
				}
				else
				{
					tmpajj = (int)index;
					tmp6667 =  (int)index + 1;
					
					interpolationMultiplier = index - (int)index;
				}
				// Vertices, colours and UVs are resampled with the same pair of columns and
				// weight, so they stay aligned.
				newVerticesInterpolation[i * 2] = interpolation(newVertices[tmpajj * 2],newVertices[tmp6667*2], interpolationMultiplier);
				newVerticesInterpolation[i * 2 + 1] = interpolation(
					newVertices[tmpajj * 2 + 1],
					newVertices[tmp6667* 2 + 1], interpolationMultiplier);
				
				newColorsInterpolation[i * 2] = interpolation(newColors[tmpajj* 2],newColors[tmp6667 * 2], interpolationMultiplier);
				newColorsInterpolation[i * 2 + 1] = interpolation(
					newColors[tmpajj * 2 + 1],
					newColors[tmp6667 * 2 + 1], interpolationMultiplier);
				
				newUVInterpolation[i * 2] = interpolation(newUV[tmpajj * 2],newUV[tmp6667 * 2], interpolationMultiplier);
				newUVInterpolation[i * 2 + 1] = interpolation(newUV[tmpajj * 2 + 1], 
					newUV[tmp6667* 2 + 1], interpolationMultiplier);
				
				// Same quad topology as the raw strip, now over all POINT_LENGTH columns.
				if(i > 0)
				{
                    newTrianglesInterpolation[(i - 1) * 6] = (i * 2) - 2;
	                newTrianglesInterpolation[(i - 1) * 6 + 1] = (i * 2) - 1;
	                newTrianglesInterpolation[(i - 1) * 6 + 2] = (i * 2);
	
	                newTrianglesInterpolation[(i - 1) * 6 + 3] = (i * 2) + 1;
	                newTrianglesInterpolation[(i - 1) * 6 + 4] = (i * 2);
	                newTrianglesInterpolation[(i - 1) * 6 + 5] = (i * 2) - 1;
				}
			}
			
			
			_trailMesh.Clear();
			
			// Vertices are assigned before triangles, so the triangle indices always refer to a
			// vertex array of the right size.
			_trailMesh.vertices = newVerticesInterpolation;
	        _trailMesh.colors = newColorsInterpolation;
	        _trailMesh.uv = newUVInterpolation;
	           
	        _trailMesh.triangles = newTrianglesInterpolation;
		}else{
			_trailMesh.Clear();
		}
    }
}
