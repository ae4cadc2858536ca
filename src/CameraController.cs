/*
 * Places the main camera at a fixed offset of (0, 9, -5) from a target, pitched 60 degrees down.
 * ResetFollowCamera snaps it there and FollowTarget eases it toward that spot, while cameraState
 * is only stored and returned here.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	private static CameraController _instance = null;

	[System.NonSerialized]
	public Transform gameFollowCamera;

	[System.NonSerialized]
	public GameManager.CameraState cameraState;

	private Quaternion fRotOffset;
	private Vector3 fPosOffset;


	public static CameraController Instance
	{
		get
		{
			// Creates a new host object when none exists, and its Awake reads Camera.main, so a
			// main camera must exist first.
			if (null == _instance)
			{
				GameObject go = new GameObject("CameraController");
				_instance = go.AddComponent<CameraController>();
			}
			return _instance;
		}
	}

    void Awake ()
    {
        gameFollowCamera = Camera.main.transform;
        fPosOffset = new Vector3(0, 9, -5);
        fRotOffset = Quaternion.Euler(60, 0, 0);
        SetState(GameManager.CameraState.Follow);
    }
	//视距
	public void ResetFollowCamera(Transform target)
	{
        SetState(GameManager.CameraState.Follow);
		gameFollowCamera = Camera.main.transform;
		Vector3 position = target.position + fPosOffset;
		gameFollowCamera.position = position;
		gameFollowCamera.rotation = fRotOffset;
	}
    //跟随目标
    public void FollowTarget(Transform target)
    {
        Vector3 position = target.position + fPosOffset;
        // Covers 20% of the remaining gap on each call, so a camera 10 units off ends 8 units off.
        gameFollowCamera.position = Vector3.Lerp(gameFollowCamera.position, position, 0.2f);
        gameFollowCamera.rotation = fRotOffset;
    }
    public void SetState(GameManager.CameraState mState)
    {
        cameraState = mState;
    }
    public GameManager.CameraState GetState()
    {
        return cameraState;
    }
}
