// Stand-in for UnityEngine.Camera: perspective viewport conversions from the camera's pose, fieldOfView and Screen aspect; other settings are only held.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;

		public float depth { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public Color backgroundColor { get; set; }
		public float[] layerCullDistances { get; set; } = new float[32];
		/// <summary>
		/// Read-only in this stub and taken from the whole screen; Unity's aspect can be set and
		/// follows the camera's own pixel rect.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float TanHalf() { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = Transform.Inv(transform.rotation) * (position - transform.position);
			float h = TanHalf() * v.z;
			return new Vector3(v.x / (h * aspect) * 0.5f + 0.5f, v.y / h * 0.5f + 0.5f, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = TanHalf() * position.z;
			Vector3 v = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * v;
		}
	}
}
