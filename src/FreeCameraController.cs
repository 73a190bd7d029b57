/*
 * Orbits and pans a camera around a look-at point in a lab scene, driven by mouse or touch input,
 * and lets drags and zooms coast to a stop after release. Update reads input each frame:
 * MouseControl and FingerControl turn it into a yaw and pitch (euler, then targetRot), a shift of
 * targetLookAt inside the lab bounds, or a field-of-view step on the cameras in _scaleCamera, and
 * SlowMotion decays the leftover deltas. LateUpdate then eases the transform toward those targets
 * and sends "CameraViewChanged" while it is still moving. The public focus and reset methods write
 * the same targets, and incoming messages set isInBestView and dragLabObj, which change how a left
 * drag is handled. Start must run before Update because it assigns _Camera and target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using RalvoRo.LabEvent;
using RalvoRo.LabFramework;
using System;
using SRInputInteractiveLib;
using SRInputDeviceLib;

public class FreeCameraController : MonoBehaviour, RalvoRo.LabEvent.IMsgReceiver, RalvoRo.LabEvent.IMsgSender, RalvoRo.LabFramework.ICameraControl
{

	/// <summary>
	/// Set by the first instance to wake; later instances do not replace it.
	/// </summary>
	public static FreeCameraController Instance;

	/// <summary>
	/// Scales the yaw delta, with a factor of 0.02 for mouse and inertia and 0.05 for touch.
	/// </summary>
	public float thetaSpeed = 250f;
	/// <summary>
	/// Scales the pitch delta, with the same factors as thetaSpeed.
	/// </summary>
	public float phiSpeed = 120f;

	/// <summary>
	/// Recomputed by SetMoveSpeed after each zoom step, giving 10 at FOV 25 and 20 at FOV 80.
	/// </summary>
	private float moveSpeed = 20f;
	public float zoomSpeed = 30f;
	/// <summary>
	/// Fraction of the remaining rotation applied by the slerp in each LateUpdate.
	/// </summary>
	public float rotateSmoothing = 0.01f;
	/// <summary>
	/// Blend fraction for both the pivot and the distance in LateUpdate; at 0.7 each frame covers
	/// 70% of the remaining gap.
	/// </summary>
	public float moveSmoothing = 0.7f;

	//必须将动态创建出来的摄像机拖放到这里，否则视角调整范围不一致
	public List<Camera> _scaleCamera;

	/// <summary>
	/// Per-frame scratch deltas: raw axis input first, then overwritten with scaled degrees or
	/// world units. While touches exist MouseControl returns early, so FingerControl uses whatever
	/// these hold, for example values written through Dx, Dy and Dz.
	/// </summary>
	private float dx = 0.0f;
	private float dy = 0.0f;
	private float dz = 0.0f;

	public float distance = 2f;

	/// <summary>
	/// x is yaw and y is pitch, both in degrees; SetCameraEulerAngle keeps them in [-360, 360] and
	/// [0, 90].
	/// </summary>
	Vector2 euler;
	Quaternion targetRot;

	/// <summary>
	/// Desired pivot; targetPos is eased toward it in LateUpdate, and panning keeps its height
	/// fixed.
	/// </summary>
	Vector3 targetLookAt;
	private float targetLookAtY;

	/// <summary>
	/// Desired camera-to-pivot distance; the public distance field is eased toward it each frame.
	/// </summary>
	private float targetDist;

	public Transform target;
	Vector3 targetPos;

	Vector3 distanceVec = new Vector3(0, 0, 0);
	Rect inputBounds;
	/// <summary>
	/// Viewport fractions (x, y, width, height) converted to pixels into inputBounds each Update;
	/// the default covers the whole screen.
	/// </summary>
	public Rect paramInputBounds = new Rect(0, 0, 1, 1);

	private float CameraViewOffset;

	/// <summary>
	/// Focus toggle used by the obsolete LookAtObject overloads: true while focused, and cleared
	/// again by LookNullObject.
	/// </summary>
	private bool _bDoubleClick = false;
	/// <summary>
	/// Field of view saved on the first obsolete focus, so a second call on the same target can
	/// restore it.
	/// </summary>
	private float cameraFieldOfView;

	/// <summary>
	/// Start-up view, restored by ResetCameraAngle.
	/// </summary>
	private Vector3 CameraOrgPos;
	private Quaternion CameraOrgRotate;

	/// <summary>
	/// View that ResetVisualAngle returns to; it is saved before focusing on an object.
	/// </summary>
	private Vector3 CameraCurrentPos;
	private Quaternion CameraCurrentRotate;

	private Camera _Camera;

	private Quaternion camOriginRot;


	private Vector3 targetOriginPos;
	private float camOriginView;

	/// <summary>
	/// Set by the CameraViewState message. When true, a left drag or one-finger drag rotates
	/// instead of panning, and pan inertia becomes rotate inertia.
	/// </summary>
	private bool isInBestView=false;

	/// <summary>
	/// Set on any user-driven zoom, rotation or pan and on focus moves; SetCameraAngle and
	/// ResetCameraAngle clear it.
	/// </summary>
	public bool m_isCameraChange;

	private bool m_isFocus = true;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
        // Turns off the highlighting renderer on this camera's children at start-up.
        var highlighter = GetComponentInChildren<HighlightingSystem.HighlightingRenderer>();
		if (highlighter)
		{
			highlighter.enabled = false;
		}
	}

	// Use this for initialization
	public void Start()
	{
		Vector3 angles = this.transform.eulerAngles;

		euler.x = angles.y;
		euler.y = angles.x;

		// Maps pitch into [-180, 180): 350 gives Repeat(530, 360) = 170, and 170 - 180 = -10.
		euler.y = Mathf.Repeat(euler.y + 180, 360) - 180;

		// Pivots on NodeLab; a divisor of 0 makes targetDist the real distance from the camera to
		// that pivot.
		SetTarget(RalvoRo.LabEnv.NodeLab.transform);

		CalcTargetDist(this.transform.position, 0);

		CameraCurrentPos = CameraOrgPos = transform.position;
		CameraCurrentRotate = CameraOrgRotate = transform.rotation;

		targetRot = this.transform.rotation;
		targetLookAt = target.position;

		camOriginRot = this.transform.rotation;

		targetOriginPos = target.position;

		_Camera = GetComponent<Camera>();
		camOriginView = _Camera.fieldOfView;

		// CameraViewState messages feed isInBestView, and all lab actions ("*") go to
		// OnLabObjectAction, which tracks object dragging.
		MsgReceiverExtent.RegisterMsgByChannel(this, MsgChannel.VLModelChannel, "CameraViewState", this.CameraViewChangeMsg);

		MsgReceiverExtent.RegisterMsgLabAction(this,
				"*",
				this.OnLabObjectAction);

		if (this.GetComponent<SREventObjManager>() == null)
		{
			this.gameObject.AddComponent<SREventObjManager>();
		}
	}

	void OnApplicationFocus(bool focus)
	{
		m_isFocus = focus;
	}

	public float Dx
	{
		get { return dx; }
		set { dx = value; }
	}

	public float Dy
	{
		get { return dy; }
		set { dy = value; }
	}

	public float Dz
	{
		get { return dz; }
		set { dz = value; }
	}

	/// <summary>
	/// Pan inertia flag, armed when the left button is released without an object drag.
	/// </summary>
	private bool keepMove = false;
	public bool KeepMove
	{
		get { return keepMove; }
		set { keepMove = value; }
	}

	private bool keepRotate = false;
	public bool KeepRotate
	{
		get { return keepRotate; }
		set { keepRotate = value; }
	}

	/// <summary>
	/// True while a lab object is being dragged; left-button and one-finger camera drags are
	/// skipped while it is set.
	/// </summary>
	private bool dragLabObj = false;
	public bool DragLabObj
	{
		get { return dragLabObj; }
		set { dragLabObj = value; }
	}

	/// <summary>
	/// Axis values captured on button release, then reduced by 10% each frame in SlowMotion.
	/// </summary>
	private float upDx = 0.0f;
	private float upDy = 0.0f;

	/// <summary>
	/// Last nonzero scroll or pinch value, replayed and decayed for zoom inertia.
	/// </summary>
	private float oldDz = 0;

	/// <summary>
	/// Grows only on the frame the left button goes down, so it stays under 0.1 for a fresh press;
	/// it is reset on release and while pan inertia runs.
	/// </summary>
	private float dragTime = 0;
	public float DragTime
	{
		get { return dragTime; }
		set { dragTime = value; }
	}

	/// <summary>
	/// Nonzero when a press began over UI. It blocks MouseControl and FingerControl until the left
	/// button is released or all fingers lift.
	/// </summary>
	private float dragUITime = 0;

	public void Update()
	{
		if (!m_isFocus)
		{
			return;
		}

		if (target == null)
		{
			// ResetVisualAngle re-targets NodeLab, so the later steps always have a pivot.
			ResetVisualAngle();
		}

        // With touch, every frame a finger rests over UI adds time; with a mouse, only the
        // button-down frame does.
        if (SRVLInputManager.touchSupported && SRVLInputManager.touchCount > 0)
		{
			if (RalvoRo.ViewHelper.IsPointerOverUIObject(SRVLInputManager.GetTouch(0).position))
			{
				this.dragUITime += Time.deltaTime;
			}
		}
		else if (Input.GetMouseButtonDown(0)
					&& RalvoRo.ViewHelper.IsPointerOverUIObject(Input.mousePosition))
		{
			this.dragUITime += Time.deltaTime;
		}

		// For example, (0.5, 0, 0.5, 1) on a 1920x1080 camera gives x 960 and width 960, which is
		// the right half of the screen.
		inputBounds.x = _Camera.pixelWidth * paramInputBounds.x;
		inputBounds.y = _Camera.pixelHeight * paramInputBounds.y;
		inputBounds.width = _Camera.pixelWidth * paramInputBounds.width;
		inputBounds.height = _Camera.pixelHeight * paramInputBounds.height;

        // Input is only read inside inputBounds and with a target set; both handlers are called,
        // and each returns early for the other input type.
        if (RalvoRo.ViewHelper.IsPointerOverUIObject(null)==false && inputBounds.Contains(Input.mousePosition) && target)
		{
			//PC/VR端鼠标交互
			MouseControl();
			FingerControl();
		}

		// Runs on every focused frame, even outside inputBounds, so inertia keeps going after the
		// pointer leaves.
		SlowMotion();

		if (Input.GetMouseButtonUp(0))
		{
			dragLabObj = false;
			dragTime = 0;
			dragUITime = 0;
		}

        if (SRVLInputManager.touchSupported && SRVLInputManager.touchCount == 0)
		{
			dragUITime = 0;
		}
	}

	private void MouseControl()
	{
        // Touch input is handled by FingerControl instead.
        if (SRVLInputManager.touchSupported && SRVLInputManager.touchCount > 0) return;
		if (dragUITime > 0)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			// A press that starts on a lab object marks an object drag, so the left-drag camera
			// moves below are skipped.
			if (IsPointerOverElementObject(Input.mousePosition)
					&& this.dragTime < 0.1f)
			{
				this.dragLabObj = true;
			}
			dragTime += Time.deltaTime;
		}

		bool bScaleCamera = false;

		dx = Input.GetAxis("Mouse X");
		dy = Input.GetAxis("Mouse Y");
		dz = Input.GetAxis("Mouse ScrollWheel");

		// 鼠标滚轴缩放是按住中间时不缩放
		if (Input.GetMouseButton(2) == false)
		{
			if (dz != 0)
			{
				bScaleCamera = dz != 0;

				// Negative scroll widens the view. For example, dz 0.1 at FOV 60 gives -0.1 * 0.35
				// * 60 * 0.25 = -0.525, which zooms in.
				CameraViewOffset = -dz * 0.35f * _Camera.fieldOfView * 0.25f;

				ZoomCamera(CameraViewOffset);
				if (dz != 0)
				{
					oldDz = dz;
				}
			}
		}

		if (Input.GetMouseButton(0) && !Input.GetMouseButton(1))
		{
			if (this.dragLabObj == true)
			{
				// 拖动实验室就无效
				return;
			}
			if (isInBestView)
			{
				// Yaw is applied directly. dy is capped so pitch stays just under 90, then turned
				// into a 0-1 slider fraction; SetSliderValue multiplies it back by 90. For
				// example, pitch 30 plus dy 5 gives 35 % 90 / 90 = 0.389, which is 35 degrees.
				bScaleCamera = this.dx != 0 || this.dy != 0;
				dx = dx * thetaSpeed * 0.02f;
				dy = -dy * phiSpeed * 0.02f;

				SetCameraEulerAngle(euler.x + dx, euler.y);

				if (euler.y + dy > 90)
				{
					dy = 90 - euler.y - 0.01f;
				}
				float fValue = ((euler.y + dy) % 90) / 90;
				SetSliderValue(fValue);
			}
			else
			{
				bScaleCamera = this.dx != 0 || this.dy != 0;

				// The pan step grows with distance. For example, axis 1, moveSpeed 20 and
				// targetDist 10 give 1 * 20 * 0.0005 * 10 = 0.1 units.
				dx = dx * moveSpeed * 0.0005f * targetDist;
				dy = dy * moveSpeed * 0.0005f * targetDist;

				targetLookAtY = targetLookAt.y;
				// The move follows the camera's forward and right vectors, but the restored height
				// keeps the pivot on its horizontal plane.
				targetLookAt -= base.transform.forward * dy + base.transform.right * dx;
				targetLookAt.y = targetLookAtY;

				// Keeps the pivot 5 units inside the LeftTrans and RightTrans markers on x and z.
				targetLookAt.x = Mathf.Clamp(targetLookAt.x, RalvoRo.LabEnv.NodeLab.LeftTrans.position.x + 5, RalvoRo.LabEnv.NodeLab.RightTrans.position.x - 5);
				targetLookAt.z = Mathf.Clamp(targetLookAt.z, RalvoRo.LabEnv.NodeLab.RightTrans.position.z + 5, RalvoRo.LabEnv.NodeLab.LeftTrans.position.z - 5);
			}
		}
		else if ((Input.GetMouseButton(1)) && (!Input.GetMouseButton(0)))
		{
			bScaleCamera = this.dx != 0 || this.dy != 0;
			dx = dx * thetaSpeed * 0.02f;
			dy = -dy * phiSpeed * 0.02f;

			SetCameraEulerAngle(euler.x + dx, euler.y);

			if (euler.y + dy > 90)
			{
				dy = 90 - euler.y - 0.01f;
			}
			float fValue = ((euler.y + dy) % 90) / 90;
			SetSliderValue(fValue);

			// 右键旋转的时候不显示光标
			CursorUtility.Instance.DisactiveCursor("Draging");
		}

		// The release-frame axis values seed the pan inertia that SlowMotion plays out.
		if (Input.GetMouseButtonUp(0) && !this.dragLabObj)
		{
			this.upDx = Input.GetAxis("Mouse X");
			this.upDy = Input.GetAxis("Mouse Y");
			this.keepMove = true;
		}

		if (Input.GetMouseButtonUp(1))
		{
			this.upDx = Input.GetAxis("Mouse X");
			this.upDy = Input.GetAxis("Mouse Y");
			this.keepRotate = true;
		}

		if (bScaleCamera)
		{
			this.m_isCameraChange = true;
		}
	}


	private void FingerControl()
	{
        if (!SRVLInputManager.touchSupported || SRVLInputManager.touchCount < 1) return;

		if (dragUITime > 0)
		{
			return;
		}

		bool bScaleCamera = false;
        Debug.Log("SRVLInputManager.touchCount ===== " + SRVLInputManager.touchCount);

        if (SRVLInputManager.touchCount == 2)
		{
			//两个手指触摸的瞬间，确保方向是x方向或者是y方向的一个，而不是斜方向
			if (Mathf.Abs(dx) >= Mathf.Abs(dz))
			{
				dz = 0;
			}
			else
			{
				dx = 0;
			}

			if (dz != 0)
			{
				bScaleCamera = dz != 0;

				// Touch zoom uses a factor of 0.2 where mouse zoom uses 0.25.
				CameraViewOffset = -dz * 0.35f * _Camera.fieldOfView * 0.2f;

				ZoomCamera(CameraViewOffset);
				if (dz != 0)
				{
					oldDz = dz;
				}
			}

			bScaleCamera |= this.dx != 0 || this.dy != 0;
			// Touch rotation uses 0.05 where mouse rotation uses 0.02.
			dx = dx * thetaSpeed * 0.05f;
			dy = -dy * phiSpeed * 0.05f;

			SetCameraEulerAngle(euler.x + dx, euler.y);

			if (euler.y + dy > 90)
			{
				dy = 90 - euler.y - 0.01f;
			}

			float fValue = ((euler.y + dy) % 90) / 90;
			SetSliderValue(fValue);

		}
        else if (SRVLInputManager.touchCount == 1)
		{
			if (this.dragLabObj == true)
			{
				// 拖动实验室就无效
				return;
			}
			if (isInBestView)
			{
				bScaleCamera = this.dx != 0 || this.dy != 0;
				dx = dx * thetaSpeed * 0.05f;
				dy = -dy * phiSpeed * 0.05f;

				SetCameraEulerAngle(euler.x + dx, euler.y);

				if (euler.y + dy > 90)
				{
					dy = 90 - euler.y - 0.01f;
				}
				float fValue = ((euler.y + dy) % 90) / 90;
				SetSliderValue(fValue);
			}
			else
			{
				bScaleCamera = this.dx != 0 || this.dy != 0;
				dx = dx * moveSpeed * 0.0005f * targetDist;
				dy = dy * moveSpeed * 0.0005f * targetDist;

				targetLookAtY = targetLookAt.y;
				targetLookAt -= base.transform.forward * dy + base.transform.right * dx;
				targetLookAt.y = targetLookAtY;

				targetLookAt.x = Mathf.Clamp(targetLookAt.x, RalvoRo.LabEnv.NodeLab.LeftTrans.position.x + 5, RalvoRo.LabEnv.NodeLab.RightTrans.position.x - 5);
				targetLookAt.z = Mathf.Clamp(targetLookAt.z, RalvoRo.LabEnv.NodeLab.RightTrans.position.z + 5, RalvoRo.LabEnv.NodeLab.LeftTrans.position.z - 5);
			}
		}

		if (bScaleCamera)
		{
			this.m_isCameraChange = true;
		}
	}

	/// <summary>
	/// 镜头惯性减速处理
	/// </summary>
	private void SlowMotion()
	{
		// Zoom inertia: with no new input, oldDz shrinks 10% per frame and is applied with a
		// factor of 0.5. For example, 0.1 becomes 0.09, giving an FOV step of -0.09 * 0.35 * 60 *
		// 0.5 = -0.945. It is zeroed below 0.001.
		if (dz == 0 && oldDz != 0)
		{
			oldDz = oldDz - oldDz * 0.1f;
			CameraViewOffset = -oldDz * 0.35f * _Camera.fieldOfView * 0.5f;
			ZoomCamera(CameraViewOffset);
			oldDz = (Mathf.Abs(oldDz) < 0.001f) ? 0 : oldDz;
		}

		if (this.keepMove)
		{
			dragTime = 0;
			// In best view keepMove is not cleared in this branch, so keepRotate is set again each
			// frame while both hold.
			if (isInBestView)
			{
				keepRotate = true;
			}
			else
			{

				// The stop check runs before the decay, so one last small step is still applied.
				// At 10% decay per frame, a value of 1 falls under 0.001 after about 66 frames
				// (0.9^66 ≈ 0.00097).
				if (Mathf.Abs(this.upDx) < 0.001f && Mathf.Abs(this.upDy) < 0.001f)
				{
					this.keepMove = false;
				}

				this.upDx = this.upDx - this.upDx * 0.1f;
				this.upDy = this.upDy - this.upDy * 0.1f;

				dx = this.upDx * moveSpeed * 0.0005f * targetDist;
				dy = this.upDy * moveSpeed * 0.0005f * targetDist;

				targetLookAtY = targetLookAt.y;
				targetLookAt -= base.transform.forward * dy + base.transform.right * dx;
				targetLookAt.y = targetLookAtY;

				targetLookAt.x = Mathf.Clamp(targetLookAt.x, RalvoRo.LabEnv.NodeLab.LeftTrans.position.x + 5, RalvoRo.LabEnv.NodeLab.RightTrans.position.x - 5);
				targetLookAt.z = Mathf.Clamp(targetLookAt.z, RalvoRo.LabEnv.NodeLab.RightTrans.position.z + 5, RalvoRo.LabEnv.NodeLab.LeftTrans.position.z - 5);
			}
		}

		if (this.keepRotate)
		{
			if (Mathf.Abs(this.upDx) < 0.001f && Mathf.Abs(this.upDy) < 0.001f)
			{
				this.keepRotate = false;
			}

			// Rotate inertia keeps only the larger of the two release deltas, so the coasting turn
			// is a pure yaw or a pure pitch.
			if (Mathf.Abs(this.upDx) >= Mathf.Abs(this.upDy))
			{
				this.upDy = 0;
			}
			else
			{
				this.upDx = 0;
			}

			this.upDx = this.upDx - this.upDx * 0.1f;
			this.upDy = this.upDy - this.upDy * 0.1f;

			dx = this.upDx * thetaSpeed * 0.02f;
			dy = -this.upDy * phiSpeed * 0.02f;

			SetCameraEulerAngle(euler.x + dx, euler.y);

			if (euler.y + dy > 90)
			{
				dy = 90 - euler.y - 0.01f;
			}
			float fValue = ((euler.y + dy) % 90) / 90;
			SetSliderValue(fValue);
		}
	}

	public void LateUpdate()
	{
		// Distance is blended first so the position below uses this frame's value.
		CalcDistanceBetweenCameraAndTarget();

		transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, rotateSmoothing);

		targetPos = Vector3.Lerp(targetPos, targetLookAt, moveSmoothing);

		distanceVec.z = distance;
		// Places the camera distance units behind targetPos along its current rotation.
		transform.position = targetPos - transform.rotation * distanceVec;

		bool bPosSettled = Vector3.Equals(targetPos, targetLookAt);
		float dots = Quaternion.Dot(transform.rotation, targetRot);

		// A dot product of 1 or -1 means the same orientation, since q and -q are the same
		// rotation. The view-changed message goes out every frame until position and rotation both
		// settle.
		bool bRotSettled = Mathf.Approximately(dots, 1.0f) || Mathf.Approximately(dots, -1.0f);

		if (!bPosSettled || !bRotSettled)
		{
			RalvoRo.LabEvent.MsgSenderExtent.SendMsgLabAction(this, "CameraViewChanged", null);
		}
	}

	private void CalcDistanceBetweenCameraAndTarget()
	{
		// Exponential blend; with a factor of 0.7, a distance of 10 and a target of 4 give 0.7 * 4
		// + 0.3 * 10 = 5.8.
		distance = moveSmoothing * targetDist + (1.0f - moveSmoothing) * distance;
	}

	static float ClampAngle(float angle, float min, float max)
	{
		// Wraps by at most one turn before clamping, so a yaw of 365 becomes 5.
		if (angle < -360)
		{
			angle += 360;
		}
		if (angle > 360)
		{
			angle -= 360;
		}
		return Mathf.Clamp(angle, min, max);
	}

	//通过修改视图的fieldOfView来达到修改焦距的结果
	void ZoomCamera(float scaleOffset)
	{
		// A step is applied only if the result stays inside (25, 80). The first camera that would
		// leave that range stops the loop, and the cameras after it are left unchanged.
		foreach (Camera _camera in _scaleCamera)
		{
			if (_camera.fieldOfView + scaleOffset > 25 && _camera.fieldOfView + scaleOffset < 80)
			{
				_camera.fieldOfView += scaleOffset;
				SetMoveSpeed(_camera.fieldOfView);
				RalvoRo.LabEvent.MsgSenderExtent.SendMsgLabAction(this, "CameraViewChanged", null);
			}
			else
			{
				break;
			}
		}
	}

	void SetMoveSpeed(float fieldOfView)
	{
		//移动速度从10-20
		moveSpeed = 10 + (((fieldOfView - 25) / (80 - 25)) * 10);
	}

	/// <summary>
	/// 重置缩放比例
	/// </summary>
	void ResetCameraZoom()
	{
		foreach (Camera _camera in _scaleCamera)
		{
			//可视视角初始值为60
			_camera.fieldOfView += 60 - _camera.fieldOfView;
		}
	}

	/// <summary>
	/// offset is a 0-1 fraction of 90 degrees of pitch; yaw is kept.
	/// </summary>
	public void ChangeCameraXRotation(float offset)
	{
		SetCameraEulerAngle(euler.x, offset * 90);
	}

	private void SetCameraEulerAngle(float x, float y)
	{
		euler.x = ClampAngle(x, -360, 360);
		euler.y = ClampAngle(y, 0, 90);
		// Pitch goes on x and yaw on y, with no roll.
		targetRot = Quaternion.Euler(euler.y, euler.x, 0);
	}

	//设置视角至Lab/element/All内的物件，并使用一个预设好的最佳视角
	[Obsolete("LookAtObject(Transform LookObj) is Obsolete,Use LookAtObject(Transform lookObj, Transform labBaseObject, float distance)")]
	public void LookAtObject(Transform LookObj)
	{
		bool bScaleCamera = false;

		// A second call toggles the focus off. With the same target it returns to the saved view
		// and restores the saved FOV; with a different target it resets the zoom to 60 and
		// refocuses, keeping the earlier saved view.
		if (_bDoubleClick)
		{
			if (target != LookObj)
			{
				//视角为60
				bScaleCamera = true;
				ResetCameraZoom();
			}
			LookNullObject();
			if (!bScaleCamera)
			{
				//视角为建模视角
				foreach (Camera _camera in _scaleCamera)
				{
					_camera.fieldOfView = cameraFieldOfView;
				}
				return;
			}
		}
		else
		{
			cameraFieldOfView = gameObject.GetComponent<Camera>().fieldOfView;
			ResetCameraZoom();
		}
		_bDoubleClick = true;

		SetTarget(LookObj);

		//记录当前的默认状态
		if (bScaleCamera != true)
		{
			CameraCurrentPos = transform.position;
			CameraCurrentRotate = transform.rotation;
		}
		// A nonzero divisor fixes targetDist at 0.3.
		CalcTargetDist(transform.position, 1f);
		SetCameraEulerAngle(LookObj.rotation.eulerAngles.y, euler.y);
		// The object's x rotation becomes the pitch; for example, 30 degrees gives 0.333, which is
		// back to 30 degrees.
		float fValue = (LookObj.rotation.eulerAngles.x % 90) / 90;
		SetSliderValue(fValue);
	}

	//自定义一个视角设定实验室中的某个物件。
	[Obsolete("LookAtObject(Transform LookObj, Transform labBaseObject, BestAngleMsg msg) is Obsolete,Use LookAtObject(Transform lookObj, Transform labBaseObject, float distance)")]
	public void LookAtObject(Transform LookObj, Transform labBaseObject, RalvoRo.BestAngleMsg msg)
	{
		bool bScaleCamera = false;

		if (_bDoubleClick)
		{

			if (target != labBaseObject)
			{
				//视角为60
				bScaleCamera = true;
				ResetCameraZoom();
			}
			LookNullObject();
			if (!bScaleCamera)
			{
				//视角为建模视角
				foreach (Camera _camera in _scaleCamera)
				{
					_camera.fieldOfView = cameraFieldOfView;
				}
				return;
			}
		}
		else
		{
			cameraFieldOfView = gameObject.GetComponent<Camera>().fieldOfView;
			ResetCameraZoom();
		}
		_bDoubleClick = true;

		//记录当前的默认状态
		if (bScaleCamera != true)
		{
			CameraCurrentPos = transform.position;
			CameraCurrentRotate = transform.rotation;
		}

		target = labBaseObject;

		float fValue;
		if (msg != null)
		{
			targetPos = msg.lookAtPos.position;
			targetLookAt = targetPos;

			targetDist = msg.distance;
			SetCameraEulerAngle(msg.cameraAngle.rotation.eulerAngles.y, euler.y);

			fValue = (msg.cameraAngle.rotation.eulerAngles.x % 90) / 90;
		}
		else
		{
			Bounds bounds = RalvoRo.BoundsHelper.GetColliderBounds(labBaseObject);
			float radius = Mathf.Max(Math.Abs(2 * bounds.extents.x), Math.Abs(2 * bounds.extents.y));
			targetPos = bounds.center;
			targetLookAt = targetPos;
			// Natural-log distance from the larger of the full width and height. For example, a
			// radius of 10 gives 0.2 * 2.303 + 0.8 ≈ 1.26.
			targetDist = 0.2f * Mathf.Log(radius) + 0.8f;
			SetCameraEulerAngle(LookObj.rotation.eulerAngles.y, euler.y);
			fValue = (LookObj.rotation.eulerAngles.x % 90) / 90;
		}

		SetSliderValue(fValue);
	}

	[Obsolete("LookNullObject() is Obsolete,Use ResetVisualAngle()")]
	public void LookNullObject()
	{
		if (_bDoubleClick)
		{
			_bDoubleClick = false;
		}
		else
		{
			return;
		}
		ResetVisualAngle();
	}

	//使用距离来创建最佳视角，如果distance=0则创建一个最佳视角
	public void LookAtObject(Transform lookObj, Transform labBaseObject, float distance)
	{
		//记录当前的默认状态
		if (!isInBestView)
		{
			CameraCurrentPos = transform.position;
			CameraCurrentRotate = transform.rotation;
		}

		target = labBaseObject;
		// A distance of 0 asks for a distance derived from the collider bounds, as in the obsolete
		// overload.
		if (distance == 0)
		{
			Bounds bounds = RalvoRo.BoundsHelper.GetColliderBounds(labBaseObject);
			float radius = Mathf.Max(Math.Abs(2 * bounds.extents.x), Math.Abs(2 * bounds.extents.y));
			distance = 0.2f * Mathf.Log(radius) + 0.8f;
		}
		SetVisualAngle(lookObj.position, lookObj.rotation.eulerAngles, distance);
	}

	/// <summary>
	/// 移动相机默认视角至对应的element物件上
	/// </summary>
	/// <param name="elementTrans"></param>
	/// <param name="distance"></param>
	public void MoveToElement(Transform elementTrans,float distance)
    {
		// Requires the child path GameObjScale/LookAtTrans; Transform.Find returns null without
		// it, and reading its position then throws. Rotation is left as it is.
		Vector3 LookAtTrans= elementTrans.Find("GameObjScale/LookAtTrans").position;

		this.targetPos = LookAtTrans;
		this.targetLookAt = LookAtTrans;

		this.targetDist = distance;

		this.m_isCameraChange = true;

		StartCoroutine(SendMsg());
	}


	public void SetVisualAngle(Vector3 pos, Vector3 angle, float dis)
	{
		// Writing targetPos as well as targetLookAt makes the pivot jump rather than ease; only
		// distance and rotation are smoothed.
		targetPos = pos;
		targetLookAt = pos;

		targetDist = dis;

		SetCameraEulerAngle(angle.y, euler.y);

		float fValue = (angle.x % 90) / 90;
		SetSliderValue(fValue);

		this.m_isCameraChange = true;

		StartCoroutine(SendMsg());

		// Every scale camera is set to FOV 60.
		foreach (Camera _camera in _scaleCamera)
		{
			_camera.fieldOfView = 60;
		}
	}

	IEnumerator SendMsg()
	{
		// Waits one frame so LateUpdate has applied the new targets before listeners are told.
		yield return null;
		RalvoRo.LabEvent.MsgSenderExtent.SendMsgLabAction(this, "CameraViewChanged", null);
	}

	//还原进入时视角值，通过改变视角指向的物体从transform.root 改变为NodeLab
	public void ResetVisualAngle()
	{
		SetTarget(RalvoRo.LabEnv.NodeLab.transform);
		// CameraCurrentPos only supplies the distance; the pivot is always NodeLab, and the saved
		// rotation supplies yaw and pitch.
		CalcTargetDist(CameraCurrentPos, 0);
		SetCameraEulerAngle(CameraCurrentRotate.eulerAngles.y, euler.y);
		float fValue = (CameraCurrentRotate.eulerAngles.x % 90) / 90;
		SetSliderValue(fValue);
		StartCoroutine(SendMsg());
	}

	private void SetTarget(Transform tarTrans)
	{
		target = tarTrans;
		// targetPos and targetLookAt are both snapped, so the pivot changes without easing.
		targetPos = target.position;
		targetLookAt = targetPos;
	}

	public void SetCameraAngle(Vector3 pos, Vector3 angle, float dis, float field)
	{
		this.CameraCurrentPos = pos;
		// CameraCurrentRotate is a field, so assigning eulerAngles updates the stored rotation
		// itself.
		this.CameraCurrentRotate.eulerAngles = angle;
		this.distance = dis;

		foreach (Camera _camera in _scaleCamera)
		{
			_camera.fieldOfView = field;
		}

		// Uses the first scale camera, so _scaleCamera must not be empty.
		this.SetMoveSpeed(this._scaleCamera[0].fieldOfView);

		//记录角度计算值
		Vector3 angles = this.CameraOrgRotate.eulerAngles;

		euler.x = angles.y;
		euler.y = angles.x;

		euler.y = Mathf.Repeat(euler.y + 180, 360) - 180;

		this._bDoubleClick = true;
		this.LookNullObject();

		// Cleared so this programmatic change is not reported as a user change.
		this.m_isCameraChange = false;
	}
	public void ResetCameraAngle()
	{
		this.CameraCurrentPos = this.CameraOrgPos;
		this.CameraCurrentRotate = this.CameraOrgRotate;

		//记录角度计算值
		Vector3 angles = this.CameraOrgRotate.eulerAngles;

		euler.x = angles.y;
		euler.y = angles.x;

		euler.y = Mathf.Repeat(euler.y + 180, 360) - 180;

		this._bDoubleClick = true;
		this.LookNullObject();

		// Restores FOV 60 on every scale camera.
		this.ResetCameraZoom();

		this.m_isCameraChange = false;
	}

	//未进入UI视角状态前为CameraPos
	public void CalcTargetDist(Vector3 cameraPos, float divisor = 0)
	{

		// Any nonzero divisor replaces the measured distance with a fixed 0.3; the divisor's value
		// itself is not used.
		targetDist = (cameraPos - targetPos).magnitude;
		if (divisor != 0)
		{
			this.targetDist = 0.3f;
		}
	}
	public void SetSliderValue(float fValue)
	{
		// The clamp limits pitch to 1-89 degrees, since 0.0111 * 90 ≈ 1 and 0.9889 * 90 ≈ 89.
		ChangeCameraXRotation(Mathf.Clamp(fValue, 0.0111111111f, 0.988888886f)); //设置默认倾斜
	}

	private void CameraViewChangeMsg(string msgName, object content)
	{
		RalvoRo.LabEvent.LabObjectBoolData boolData = content as RalvoRo.LabEvent.LabObjectBoolData;
		if (boolData == null)
		{
			return;
		}

		this.isInBestView = boolData.isTrue;

	}

	/// <summary>
	/// 通过射线判断摄像机视野范围内是否有物件
	/// </summary>
	/// <param name="screenPoint"></param>
	/// <returns></returns>
	public bool IsPointerOverElementObject(Vector2 screenPoint)
	{
		// Uses the EventSystem raycast, so it hits whatever its raycasters cover; with no current
		// EventSystem the list stays empty and the result is false.
		PointerEventData eventData = new PointerEventData(EventSystem.current);
		eventData.position = screenPoint;

		List<RaycastResult> results = new List<RaycastResult>();
		if (EventSystem.current)
		{
			EventSystem.current.RaycastAll(eventData, results);
		}
		for (int i = 0; i < results.Count; i++)
		{
			GameObject tempGo = results[i].gameObject;
			// A hit counts if it is on the LabObject layer without the IgnordSelect or Mechanics
			// tag, or on the WireHead layer.
			if ((tempGo.layer == LayerMask.NameToLayer("LabObject") && tempGo.tag != "IgnordSelect"
				&& tempGo.tag !="Mechanics")
				|| tempGo.layer == LayerMask.NameToLayer("WireHead"))
			{
				return true;
			}
		}

		return false;

	}

	private void OnLabObjectAction(string msgName, object content)
	{
		// Only "Dragging" messages with a non-empty id change dragLabObj: BeginMove and Moving set
		// it, and EndMove clears it.
		if (msgName == "Dragging")
		{
			RalvoRo.LabEvent.LabObjectActionData data = content as RalvoRo.LabEvent.LabObjectActionData;
			if (data == null || string.IsNullOrEmpty(data.id))
			{
				return;
			}

			if (data.type == "EndMove")
			{
				this.dragLabObj = false;
				return;
			}

			if (data.type == "Moving"
					|| data.type == "BeginMove")
			{
				this.dragLabObj = true;
			}
		}
	}
}
