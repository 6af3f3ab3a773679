/*
 * A Unity component that turns its GameObject each frame to face the target's position plus
 * offset. It either eases toward that direction or snaps to it at once.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Look-At")] 
public class SmoothLookAt : MonoBehaviour {
	
	public int  camNo;
	public Transform target = null;
	public Vector3 offset;

	public bool smooth = true;
	public float damping = 3.0f;
	
	private Transform _myTransform = null;
	
	// Use this for initialization
	void Awake () {
		_myTransform = transform;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// LateUpdate runs after every Update, so the target has finished moving for this frame. With
	/// damping 3 at 60 fps the Slerp factor is about 0.05, which closes roughly 5% of the remaining
	/// angle each frame; factors above 1 are clamped.
	/// </summary>
	void LateUpdate () {
		if(target) {
			Vector3 targetPos = target.position;
			targetPos += offset;
			if( smooth ) {
				Quaternion rotation = Quaternion.LookRotation( targetPos - _myTransform.position );
				_myTransform.rotation = Quaternion.Slerp( _myTransform.rotation, rotation, Time.deltaTime * damping );
			} else {
				transform.LookAt( targetPos );
			}
		}
	}
	
	
	
	/// <summary>
	/// Passing null stops the turning, because LateUpdate skips a missing target.
	/// </summary>
	public void SetTarget(GameObject targetObj) {
		if( targetObj == null ) {
			target = null;
		} else {
			target = targetObj.transform;
		}
	}
	
	public void SetOffset(Vector3 offsetPos) {
		offset = offsetPos;
	}
	
	public void SetDamping(float damping) {
		this.damping = damping;
	}
}
