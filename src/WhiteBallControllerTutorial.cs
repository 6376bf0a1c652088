/*
 * Drives the cue ball in a four-stage tutorial scene. Start places the ball and cue from
 * ConstanseTutorial.StageTutorial and draws the aim prediction. The input methods
 * (RotateCuePlayer, FastRotateState_3, SlowRotateCue) turn the cue within stage-specific angle
 * windows and, once the target angle is reached, enable the strike and clear the hints. Strike
 * fires the ball along the same direction the lines show. DrawDirectionLines stores the
 * sphere-cast hit in shared fields that DrawOtherLine reads, so DrawOtherLine depends on a
 * preceding ball hit. After the shot a coroutine waits for the ball to settle, then advances the
 * stage and reloads the scene, or finishes the tutorial after stage 4.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using UnityEngine.UI;



public class WhiteBallControllerTutorial : MonoBehaviour
{
	/// <summary>
	/// OnEnable reads element 0, so the array needs at least one texture.
	/// </summary>
	[SerializeField] private Texture[] textureWhiteBall;
	[SerializeField] private Rigidbody WhiteBall;
	[SerializeField] private TableControllerTutorialScene _tableControllerTutorialScene;
	[SerializeField] private StrikePowerScriptTutorial _strikePowerScriptTutorial;
	[SerializeField] private GameObject _targetLine;
	[SerializeField] private GameControllerTutorial _gameControllerTutorial;
	[SerializeField] private GameObject _clickCircle;
	[SerializeField] private GameObject _click_one;
	[SerializeField] private GameObject _tutorialCompleted;
	[SerializeField] private SlowAimTutorial _slowAimTutorial;

	/// <summary>
	/// Its z rotation is the aim angle that the rotate methods read, clamp and write back.
	/// </summary>
	public GameObject CueInBoard;
	/// <summary>
	/// Aim runs from this object through the ball centre; both DrawDirectionLines and Strike use
	/// ball position minus this position, so the drawn line and the shot share one direction.
	/// </summary>
	public GameObject PositionDetector;

	/// <summary>
	/// Filled by the sphere cast in DrawDirectionLines and read afterwards by DrawOtherLine for the
	/// object ball's position.
	/// </summary>
	RaycastHit HitInfo = new RaycastHit();
	Ray ray = new Ray();
	/// <summary>
	/// Awake sets this to the most recently awakened instance.
	/// </summary>
	public static WhiteBallControllerTutorial Instance;
	private GameObject WhiteCircle;
	public LayerMask layerMask;
	
	/// <summary>
	/// Centre the cue ball would have at first contact along the aim, flattened to z -3.
	/// </summary>
	private Vector3 EndPosition;	
	/// <summary>
	/// Collider radius scaled by the x scale only; a radius of 0.5 with scale 0.6 gives 0.3.
	/// </summary>
	private float Radius;
	
	private LineRenderer LongLine;
	private LineRenderer LineDirectionWhiteBallAfterStrike;
	private LineRenderer LineDirectionBallAfterStrike;
	private LineRenderer LineDirectionBallAfterStrikeWhite;
	
	/// <summary>
	/// Texture of the last ball the aim hit; it selects the colour of the object-ball line.
	/// </summary>
	private eTextureOnBall TextureOnLineRenderer;
	
	/// <summary>
	/// Kept so CheckMovingWhiteBallInTable(false) can stop the running check.
	/// </summary>
	private Coroutine CheckMovingBallsCoroutine;
	/// <summary>
	/// While true, Update redraws the aim lines every frame; FastRotateState_3 holds it on during
	/// its cue tween.
	/// </summary>
	public bool DrawLineUpdate { get; set; }
	/// <summary>
	/// Set only for stage 4 in Start and cleared when SlowRotateCue reaches its lower limit.
	/// </summary>
	public bool CanSlowRotate { get; set; }
	public bool FastRotateTrue { get; set; }

	private void Awake()
	{
		Instance = this;
	}

	private void OnEnable()
	{
		_tutorialCompleted.SetActive(false);
		// Hiding the completion panel and resetting the texture here gives each scene reload the
		// default look.
		GetComponent<Renderer>().material.SetTexture("_MainTex", textureWhiteBall[0]);
	}

	void Start()
	{
		DrawLineUpdate = false;

		// The scene must contain objects with exactly these names; GameObject.Find returns null
		// otherwise and the GetComponent calls throw.
		WhiteCircle = GameObject.Find("Circle");
		LongLine = GameObject.Find("Line").GetComponent<LineRenderer>();
		LineDirectionWhiteBallAfterStrike = GameObject.Find("Line2").GetComponent<LineRenderer>();
		LineDirectionBallAfterStrike = GameObject.Find("Line3").GetComponent<LineRenderer>();
		LineDirectionBallAfterStrikeWhite = GameObject.Find("Line3_White").GetComponent<LineRenderer>();
		Radius = GetComponent<SphereCollider>().radius * transform.localScale.x;


		// For a stage outside 1–4 this is the only cue placement; stages 1–4 overwrite it below
		// with z fixed at -2.
		Vector3 cuePosition = transform.position;
		cuePosition.z = CueInBoard.transform.position.z;
		CueInBoard.transform.position = cuePosition;

		// Stage 3 reuses the stage-1 ball position with the stage-2 cue angle, and stage 4 also
		// enables slow rotation. The ball is made kinematic so it stays put until Strike.
		switch (ConstanseTutorial.StageTutorial)
		{
			case 1:
				gameObject.transform.position = ConstanseTutorial.PositionWhiteBallStage_1;
				CueInBoard.transform.position = new Vector3(WhiteBall.transform.position.x, WhiteBall.transform.position.y, -2F);
				transform.GetComponent<Rigidbody>().isKinematic = true;
				Quaternion rot = CueInBoard.transform.rotation;
				rot.eulerAngles = new Vector3(ConstanseTutorial.AngleCueInBoardStage_1.x, ConstanseTutorial.AngleCueInBoardStage_1.y, ConstanseTutorial.AngleCueInBoardStage_1.z);
				CueInBoard.transform.rotation = rot;
				// Draws the prediction once so it shows before any input.
				DrawDirectionLines();
				break;
			case 2:
				gameObject.transform.position = ConstanseTutorial.PositionWhiteBallStage_2;
				CueInBoard.transform.position = new Vector3(WhiteBall.transform.position.x, WhiteBall.transform.position.y, -2F);
				transform.GetComponent<Rigidbody>().isKinematic = true;
				Quaternion rot2 = CueInBoard.transform.rotation;
				rot2.eulerAngles = new Vector3(ConstanseTutorial.AngleCueInBoardStage_2.x, ConstanseTutorial.AngleCueInBoardStage_2.y, ConstanseTutorial.AngleCueInBoardStage_2.z);
				CueInBoard.transform.rotation = rot2;
				DrawDirectionLines();
				break;
			case 3:
				gameObject.transform.position = ConstanseTutorial.PositionWhiteBallStage_1;
				CueInBoard.transform.position = new Vector3(WhiteBall.transform.position.x, WhiteBall.transform.position.y, -2F);
				transform.GetComponent<Rigidbody>().isKinematic = true;
				Quaternion rot3 = CueInBoard.transform.rotation;
				rot3.eulerAngles = new Vector3(ConstanseTutorial.AngleCueInBoardStage_2.x, ConstanseTutorial.AngleCueInBoardStage_2.y, ConstanseTutorial.AngleCueInBoardStage_2.z);
				CueInBoard.transform.rotation = rot3;
				DrawDirectionLines();
				break;
			case 4:
				gameObject.transform.position = ConstanseTutorial.PositionWhiteBallStage_3;
				CueInBoard.transform.position = new Vector3(WhiteBall.transform.position.x, WhiteBall.transform.position.y, -2F);
				transform.GetComponent<Rigidbody>().isKinematic = true;
				Quaternion rot4 = CueInBoard.transform.rotation;
				rot4.eulerAngles = new Vector3(ConstanseTutorial.AngleCueInBoardStage_4.x, ConstanseTutorial.AngleCueInBoardStage_4.y, ConstanseTutorial.AngleCueInBoardStage_4.z);
				CueInBoard.transform.rotation = rot4;
				DrawDirectionLines();
				CanSlowRotate = true;

				break;
		}
	}
	
	/// <summary>
	/// Показ нажатия по белому шару
	/// </summary>
	public void ShowClickOnTheBall(Vector3 position)
	{
		// Scale and colour are reset before each play so a new tap starts from the same state. The
		// opaque green ring grows from 0.3 to 0.76 in 0.5 s and shrinks back in 0.3 s; the
		// half-transparent one (alpha 120) grows to 0.6 in 0.6 s and back in 0.5 s; each hides
		// itself when done.
		_clickCircle.transform.localScale = new Vector3(0.3F, 0.3F, 0.3F);

		Color32 color = new Color32(0, 255, 0, 255);
		_clickCircle.transform.GetComponent<SpriteRenderer>().color = new Color32(color.r, color.g, color.b, 255);

		_clickCircle.SetActive(true);
		_clickCircle.transform.position = position;
		_clickCircle.transform.DOScale(new Vector3(0.76F, 0.76F, 0.76F), 0.5F).OnComplete(() =>
		{
			_clickCircle.transform.DOScale(new Vector3(0.3F, 0.3F, 0.3F), 0.3F).OnComplete(() =>
			{
				_clickCircle.SetActive(false);
			});
		});

		_click_one.transform.localScale = new Vector3(0.3F, 0.3F, 0.3F);
		Color32 color2 = new Color32(0, 255, 0, 255);
		_click_one.transform.GetComponent<SpriteRenderer>().color = new Color32(color2.r, color2.g, color2.b, 120);

		_click_one.SetActive(true);
		_click_one.transform.position = position;
		_click_one.transform.DOScale(new Vector3(0.6F, 0.6F, 0.6F), 0.6F).OnComplete(() =>
		{
			_click_one.transform.DOScale(new Vector3(0.3F, 0.3F, 0.3F), 0.5F).OnComplete(() =>
			{
				_click_one.SetActive(false);
			});
		});
	}
	
	/// <summary>
	/// Поворачиваем кий на игрока(на 3 обучении)
	/// </summary>
	public void FastRotateState_3(Vector3 position)
	{
		// Does nothing beyond the tap effect while the cue is inactive.
		ShowClickOnTheBall(position);
		
		if (CueInBoard.activeSelf)
		{
			// Flattened vector from cue to tap; FromToRotation from Vector3.left turns the cue's
			// left axis toward it. A tap straight above gives (0,1,0), so the cue ends at z 270.
			Vector3 tapDirection = position - CueInBoard.transform.position;
			tapDirection.z = 0;
			DrawLineUpdate = true;
			Quaternion rotation = Quaternion.FromToRotation(Vector3.left, tapDirection);
			DrawLineUpdate = true;
			_tableControllerTutorialScene.StopHandStage_3();
			
			// Lines are redrawn once more after the 0.25 s turn, and only then is striking allowed
			// and the yellow hint removed.
			CueInBoard.transform.DORotate(rotation.eulerAngles, 0.25F).OnComplete(() =>
			{
				DrawLineUpdate = false;
				DrawDirectionLines();
				_strikePowerScriptTutorial.ShowLightStrikePower(true);
				_strikePowerScriptTutorial.CanStrike = true;
				_tableControllerTutorialScene.DectiveYellowLine();
			});
			FastRotateTrue = true;
			DrawDirectionLines();
		}
	}
	
	/// <summary>
	/// Uses whichever mouse axis moved more and flips its sign by which side of the ball the
	/// pointer is on, so circling the ball turns the cue one way. The step is divided by the
	/// pointer's distance from the ball, so far drags turn it more finely.
	/// </summary>
	public void RotateCuePlayer()
	{
		float result = 0;
		Quaternion localRotationEnd = CueInBoard.transform.rotation;
		Quaternion localRotationStart = CueInBoard.transform.rotation;

		if (Mathf.Abs(Input.GetAxis("Mouse X")) > Mathf.Abs(Input.GetAxis("Mouse Y")))
		{
			result = Input.GetAxis("Mouse X");
			if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y > transform.position.y)
			{
				result = -result;
			}
		}
		else
		{
			result = Input.GetAxis("Mouse Y");
			if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x < transform.position.x)
			{
				result = -result;
			}
		}
		
		// Stage 2 example: Mouse X 0.5 at distance 2 gives 0.5 × 0.5 × 4 = 1 degree. Stage 1 uses
		// the shared speed that DrawDirectionLines sets to 0.8 when aiming at a ball and 2
		// otherwise.
		float distanceToBallFromMouse = Vector2.Distance(Camera.main.ScreenToWorldPoint(Input.mousePosition),WhiteBall.transform.position);
		
		switch(ConstanseTutorial.StageTutorial)
		{
			case 1:
				result = result * (1/distanceToBallFromMouse) * Constance.SpeedRotateCueInBoard_2D_TrickShot;
				break;
			case 2:
				result = result * (1/distanceToBallFromMouse) * 4;
				break;
		}

		// Only stages 1 and 2 rotate here; for other stages the method reads input and changes
		// nothing.
		switch (ConstanseTutorial.StageTutorial)
		{
			case 1:
				// Stage-1 window is 186 to 192.5 degrees. Below it the angle is held at 186;
				// passing 192.5 snaps it to 193.4 and completes the step by locking cue movement,
				// enabling the strike and removing the hand and yellow hints. Lines are redrawn
				// only when the input changed the angle.
				float angleZStage1 = localRotationEnd.eulerAngles.z + result;
				if (angleZStage1 <186)
				{
					angleZStage1 = 186;
					localRotationEnd.eulerAngles = new Vector3(localRotationEnd.eulerAngles.x, localRotationEnd.eulerAngles.y, angleZStage1);
					CueInBoard.transform.rotation = localRotationEnd;
					
					if (result != 0)
					{
						DrawDirectionLines();
					}
					else
					{
					}
				}
				else if (angleZStage1 > 192.5F)
				{
					angleZStage1 = 193.4F;
					localRotationEnd.eulerAngles = new Vector3(localRotationEnd.eulerAngles.x, localRotationEnd.eulerAngles.y, angleZStage1);
					CueInBoard.transform.rotation = localRotationEnd;
					
					if (result != 0)
					{
						DrawDirectionLines();
					}
					else
					{
					}

					_tableControllerTutorialScene.CanMoveCue = false;
					_strikePowerScriptTutorial.ShowLightStrikePower(true);
					_strikePowerScriptTutorial.CanStrike = true;
					_tableControllerTutorialScene.StopHandMoveToDirection();
					_tableControllerTutorialScene.DectiveYellowLine();
				}
				else
				{
					localRotationEnd.eulerAngles = new Vector3(localRotationEnd.eulerAngles.x, localRotationEnd.eulerAngles.y, localRotationEnd.eulerAngles.z + result);
					CueInBoard.transform.rotation = localRotationEnd;
					
					if (result != 0)
					{
						DrawDirectionLines();
					}
					else
					{

					}
				}			
				break;
			
			case 2:
				// Stage-2 window is 180 to 337 degrees; passing 337 snaps to 337.8 and completes
				// the step the same way as stage 1.
				float angleZStage2 = localRotationEnd.eulerAngles.z + result;
				if (angleZStage2 < 180)
				{
					angleZStage2 = 180;
					localRotationEnd.eulerAngles = new Vector3(localRotationEnd.eulerAngles.x, localRotationEnd.eulerAngles.y, angleZStage2);
					CueInBoard.transform.rotation = localRotationEnd;
					
					if (result != 0)
					{
						DrawDirectionLines();
					}
					else
					{
					}
				}
				else if (angleZStage2 > 337)
				{
					angleZStage2 = 337.8F;
					localRotationEnd.eulerAngles = new Vector3(localRotationEnd.eulerAngles.x, localRotationEnd.eulerAngles.y, angleZStage2);
					CueInBoard.transform.rotation = localRotationEnd;
					
					if (result != 0)
					{
						DrawDirectionLines();
					}
					else
					{
					}

					_tableControllerTutorialScene.CanMoveCue = false;
					_strikePowerScriptTutorial.ShowLightStrikePower(true);
					_strikePowerScriptTutorial.CanStrike = true;
					_tableControllerTutorialScene.DectiveYellowLine();
					_tableControllerTutorialScene.StopHandMoveToDirectionStage_2();


					
				}
				else
				{
					localRotationEnd.eulerAngles = new Vector3(localRotationEnd.eulerAngles.x, localRotationEnd.eulerAngles.y, localRotationEnd.eulerAngles.z + result);
					CueInBoard.transform.rotation = localRotationEnd;
					
					if (result != 0)
					{
						DrawDirectionLines();
					}
					else
					{

					}
				}			
				break;
		}
	}
	
	/// <summary>
	/// Обновляем линии
	/// </summary>
	private void Update()
	{
		if (DrawLineUpdate)
		{
			DrawDirectionLines();
		}
	}

	/// <summary>
	/// Releases the ball for physics, tweens the cue to its pre-strike spot for 0.15 s, then
	/// applies the impulse when the tween completes.
	/// </summary>
	public void Strike()
	{
		transform.GetComponent<Rigidbody>().isKinematic = false;
		_gameControllerTutorial.CloseKinematic();
		_strikePowerScriptTutorial.EnableArrow(false);
		CueInBoard.transform.DOMove( _strikePowerScriptTutorial.StartPositionCueBeforeStrikePlayer, 0.15F).OnComplete(() =>
		{
			// The direction is normalized before z is cleared, so any z component shortens the
			// final vector.
			Vector3 forceVector = (transform.position - PositionDetector.transform.position);
			forceVector = forceVector.normalized;
			forceVector.z = 0;
			float dampingAtStrike = 0.031f;
			float powerCue = 0;

			// A stage outside 1–4 leaves power at 0 and applies no force.
			switch (ConstanseTutorial.StageTutorial)
			{
				case 1:
					powerCue = 470F;
					break;
				case 2:
					powerCue = 500F;
					break;
				case 3:
					powerCue = 400F;
					break;
				case 4:
					powerCue = 500F;
					break;
			}
			
			// Stage 1 example: 470 × 0.031 = 14.57 along the unit aim direction, applied as an
			// impulse.
			Vector3 force = forceVector * powerCue * dampingAtStrike;
			Vector3 position = transform.position;

			transform.GetComponent<Rigidbody>().AddForceAtPosition(force, position, ForceMode.Impulse);
			CueInBoard.SetActive(false);
			_targetLine.SetActive(false);
			float rotateSpeed = force.magnitude;
			position = new Vector3(0, 0, 0);
			
		});
	}
	
	/// <summary>
	/// Смотрим все варианты длин линий
	/// </summary>
	private void DrawDirectionLines()
	{
		// Uses the same detector-to-ball direction as Strike.
		Vector3 destination = transform.position - PositionDetector.transform.position;
		destination.z = 0;
		destination = destination.normalized;
		Vector3 position = transform.position;
		// Lines are drawn at z -3 in front of the table.
		position.z = -3;
		LongLine.SetPosition(0, position);
		ray.origin = transform.position;
		ray.direction = destination;

		
		// Casting a sphere of the ball's radius makes the line stop where the ball's surface would
		// first touch something, not where its centre line would. With no hit within 3000 units
		// nothing is updated and the lines keep their previous positions.
		if (Physics.SphereCast(ray, Radius, out HitInfo,
			3000, layerMask))
		{
			EndPosition = ray.origin + ray.direction.normalized * HitInfo.distance;
			EndPosition.z = -3;
			WhiteCircle.transform.position = EndPosition;
			LongLine.SetPosition(1, EndPosition);
			// Any tag containing "Ball" counts, and the hit object must carry a Ball component.
			if (HitInfo.transform.tag.Contains("Ball"))
			{
				// Aiming at a ball slows stage-1 rotation in RotateCuePlayer to 0.8; open aim uses
				// 2.
				Constance.SpeedRotateCueInBoard_2D_TrickShot = 0.8f;

				Ball hitBall = HitInfo.collider.GetComponent<Ball>();
				TextureOnLineRenderer = hitBall.TextureOnBall;
				_targetLine.SetActive(true);
				DrawOtherLine(position);
			}
			else
			{
				// Only the three prediction lines are hidden; the long line and circle still show
				// the cushion contact.
				Constance.SpeedRotateCueInBoard_2D_TrickShot = 2;
		
				LineDirectionWhiteBallAfterStrike.enabled = false;
				LineDirectionBallAfterStrike.enabled = false;
				LineDirectionBallAfterStrikeWhite.enabled = false;

			}
		}
	}

	/// <summary>
	/// Отрисоввываем все линии
	/// </summary>
	public void DrawOtherLine(Vector3 linePos)
	{
		// The object-ball line fades from alpha 250 at its start to 0 at its end.
		Color32 lineColor = GetColorLongLine(TextureOnLineRenderer);
		LineDirectionBallAfterStrike.SetColors(new Color32(lineColor.r, lineColor.g, lineColor.b, 250),new Color32(lineColor.r, lineColor.g, lineColor.b, 0));

		WhiteCircle.GetComponent<LineRenderer>().enabled = true;

		// The object ball moves along the line of centres, from the contact centre through its own
		// centre. The direction is not normalized: its length is the distance between the two
		// centres.
		Vector3 endPos = HitInfo.transform.position;
		endPos.z = -3;
		Vector3 direction = endPos - EndPosition;
		Ray rayBall = new Ray(endPos, direction);
		// 0.47 of the centre-to-centre distance; for equal balls that distance is about two radii,
		// so the line starts just inside the object ball's edge.
		Vector3 reboundLineStart = rayBall.origin + 0.47F * direction;
		LineDirectionBallAfterStrike.SetPosition(0, reboundLineStart);
		LineDirectionBallAfterStrikeWhite.SetPosition(0, reboundLineStart);

		Vector3 direction2 = endPos - EndPosition;
		Ray rayBall2 = new Ray(endPos, direction2);
		// Used only as the third point for the angle below.
		Vector3 farPoint = rayBall2.origin + 13.5F * direction2;
		farPoint.z = -3;
		LineDirectionWhiteBallAfterStrike.SetPosition(0, EndPosition);

		// Angle at the contact centre between the cue ball's start and the far point: a straight
		// shot gives 180, and cuts move it toward 90 or 270.
		float angle = AngleBetweenThreePoints(linePos, EndPosition, farPoint);

		// Exactly 90 or 270 gives the minimum length and 180 the maximum. An angle outside 90–270
		// matches no branch, so the object-ball line keeps its end from an earlier call.
		if (angle == 90)
		{
			Vector3 reboundLineEnd = rayBall2.origin + Constance.MinLongLineAfterStrikeBall * direction2 * 1.2F * Constance.CoefColorLongLine;
			LineDirectionBallAfterStrike.SetPosition(1, reboundLineEnd);
			LineDirectionBallAfterStrikeWhite.SetPosition(1, reboundLineEnd);
		}
		else if (angle == 180)
		{
			Vector3 reboundLineEnd = rayBall2.origin + Constance.MaxLongLineAfterStrike * direction2 * 1.2F * Constance.CoefColorLongLine;
			LineDirectionBallAfterStrike.SetPosition(1, reboundLineEnd);
			LineDirectionBallAfterStrikeWhite.SetPosition(1, reboundLineEnd);
		}

		else if (angle == 270)
		{
			Vector3 reboundLineEnd = rayBall2.origin + Constance.MinLongLineAfterStrikeBall * direction2 * 1.2F * Constance.CoefColorLongLine;
			LineDirectionBallAfterStrike.SetPosition(1, reboundLineEnd);
			LineDirectionBallAfterStrikeWhite.SetPosition(1, reboundLineEnd);
		}
		else if (angle >= 90 & angle < 180)
		{
			// Angle exactly 180 is handled above, so cutAngle is never zero here.
			float cutAngle = 180 - angle;
			// Line length grows as the cut gets straighter: with angle 150, cutAngle is 30 and
			// length is 3 times the minimum, capped at the maximum.
			float lineLength = (Constance.MinLongLineAfterStrikeBall * 90) / cutAngle;

			if (lineLength >= Constance.MaxLongLineAfterStrike)
			{
				lineLength = Constance.MaxLongLineAfterStrike;
			}
			
			Vector3 reboundLineEnd = rayBall2.origin + lineLength * direction2 * 1.2F * Constance.CoefColorLongLine;
			LineDirectionBallAfterStrike.SetPosition(1, reboundLineEnd);
			LineDirectionBallAfterStrikeWhite.SetPosition(1, reboundLineEnd);

		}
		else if (angle > 180 & angle < 270)
		{
			// Mirror of the branch above for cuts to the other side.
			float cutAngle = Mathf.Abs(angle - 180);
			float lineLength = (Constance.MinLongLineAfterStrikeBall * 90) / cutAngle;


			if (lineLength >= Constance.MaxLongLineAfterStrike)
			{
				lineLength = Constance.MaxLongLineAfterStrike;
			}

			Vector3 reboundLineEnd = rayBall2.origin + lineLength * direction2 * 1.2F * Constance.CoefColorLongLine;
			LineDirectionBallAfterStrike.SetPosition(1, reboundLineEnd);
			LineDirectionBallAfterStrikeWhite.SetPosition(1, reboundLineEnd);

		}


		// A point beside the contact, turned -90 degrees from the line of centres; its angle tells
		// which side of that line the cue ball came from.
		Vector3 tangentTestPoint = Constance.MinLongLineAfterStrikeWhiteBallAfterStrike * direction2;
		tangentTestPoint = Quaternion.Euler(0, 0, -90) * tangentTestPoint;
		tangentTestPoint += EndPosition;
		tangentTestPoint.z = -3;
		LineDirectionWhiteBallAfterStrike.SetPosition(0, EndPosition);

		// The cue ball leaves along the tangent, perpendicular to the line of centres. For angle2
		// up to 90 or 270–340 the line is turned +90 degrees; for 90–270 the length is negated,
		// turning it the other way. Above 340 its end is left unchanged.
		float angle2 = AngleBetweenThreePoints(linePos, EndPosition, tangentTestPoint);
		
		if (angle2 <= 90 || angle2 >= 270)
		{
			if (angle2 <= 90)
			{
				float cutAngle = Mathf.Abs(angle - 180);
				// The cue ball's deflection length is proportional to how far the cut is from
				// straight: cutAngle of 90 gives 1, a full-ball hit gives 0.
				float lineLength = (1 * cutAngle) / 90;

				if (lineLength >= Constance.MaxLongLineAfterStrike)
				{
					lineLength = Constance.MaxLongLineAfterStrike;
				}

				// With angle 150, cutAngle 30 gives length 0.333 before the shared scale factors.
				Vector3 cueBallLineEnd = lineLength * direction2 * 1.2F * Constance.CoefLineWhiteBall;
				cueBallLineEnd = Quaternion.Euler(0, 0, 90) * cueBallLineEnd;
				cueBallLineEnd += EndPosition;
				cueBallLineEnd.z = -3;
				LineDirectionWhiteBallAfterStrike.SetPosition(1, cueBallLineEnd);
			}
			else if (angle2 >= 270 && angle2 <= 340)
			{
				float cutAngle = Mathf.Abs(angle - 180);
				float lineLength = (1 * cutAngle) / 90;

				if (lineLength >= Constance.MaxLongLineAfterStrike)
				{
					lineLength = Constance.MaxLongLineAfterStrike;
				}

				Vector3 cueBallLineEnd = lineLength * direction2 * 1.2F * Constance.CoefLineWhiteBall;
				cueBallLineEnd = Quaternion.Euler(0, 0, 90) * cueBallLineEnd;
				cueBallLineEnd += EndPosition;
				cueBallLineEnd.z = -3;
				LineDirectionWhiteBallAfterStrike.SetPosition(1, cueBallLineEnd);
			}

			else if (angle2 > 340)
			{
				
			}
		}
		else if (angle2 > 90 && angle2 < 180)
		{
			float cutAngle = Mathf.Abs(angle - 180);
			float lineLength = (1 * cutAngle) / 90;

			if (lineLength >= Constance.MaxLongLineAfterStrike)
			{
				lineLength = Constance.MaxLongLineAfterStrike;
			}

			Vector3 cueBallLineEnd = -lineLength * direction2 * 1.2F * Constance.CoefLineWhiteBall;
			cueBallLineEnd = Quaternion.Euler(0, 0, 90) * cueBallLineEnd;
			cueBallLineEnd += EndPosition;
			cueBallLineEnd.z = -3;
			LineDirectionWhiteBallAfterStrike.SetPosition(1, cueBallLineEnd);

		}
		else if (angle2 >= 180 && angle2 < 270)
		{
			float cutAngle = Mathf.Abs(angle - 180);
			float lineLength = (1 * cutAngle) / 90;

			if (lineLength >= Constance.MaxLongLineAfterStrike)
			{
				lineLength = Constance.MaxLongLineAfterStrike;
			}

			Vector3 cueBallLineEnd = -lineLength * direction2 * 1.2F * Constance.CoefLineWhiteBall;
			cueBallLineEnd = Quaternion.Euler(0, 0, 90) * cueBallLineEnd;
			cueBallLineEnd += EndPosition;
			cueBallLineEnd.z = -3;
			LineDirectionWhiteBallAfterStrike.SetPosition(1, cueBallLineEnd);
		}

		// All three lines are shown even when a branch above left an end point unchanged.
		LineDirectionWhiteBallAfterStrike.enabled = true;
		LineDirectionBallAfterStrike.enabled = true;
		LineDirectionBallAfterStrikeWhite.enabled = true;
	}

	/// <summary>
	/// Получение цвета линии
	/// </summary>
	private Color32 GetColorLongLine(eTextureOnBall texture)
	{
		// Textures 8–14 reuse the colours of 0–6, texture 7 is black, and any other value gives
		// white.
		switch (texture)
		{
			case eTextureOnBall.Texture_0:
				return new Color32(255, 255, 0, 255);
			case eTextureOnBall.Texture_1:
				return new Color32(0, 63, 255, 255);
			case eTextureOnBall.Texture_2:
				return new Color32(255, 0, 0, 255);
			case eTextureOnBall.Texture_3:
				return new Color32(255, 0, 255, 255);
			case eTextureOnBall.Texture_4:
				return new Color32(255, 71, 0, 255);
			case eTextureOnBall.Texture_5:
				return new Color32(43, 184, 43, 255);
			case eTextureOnBall.Texture_6:
				return new Color32(124, 0, 0, 255);
			case eTextureOnBall.Texture_7:
				return new Color32(0, 0, 0, 255);
			case eTextureOnBall.Texture_8:
				return new Color32(255, 255, 0, 255);
			case eTextureOnBall.Texture_9:
				return new Color32(0, 63, 255, 255);
			case eTextureOnBall.Texture_10:
				return new Color32(255, 0, 0, 255);
			case eTextureOnBall.Texture_11:
				return new Color32(255, 0, 255, 255);
			case eTextureOnBall.Texture_12:
				return new Color32(255, 71, 0, 255);
			case eTextureOnBall.Texture_13:
				return new Color32(43, 184, 43, 255);
			case eTextureOnBall.Texture_14:
				return new Color32(124, 0, 0, 255);
			default:
				return new Color32(255, 255, 255, 255);
		}
	}


	/// <summary>
	/// Получаем угол между 3-я точками
	/// </summary>
	public float AngleBetweenThreePoints(Vector3 pointA, Vector3 pointB, Vector3 pointC)
	{
		// Atan2(x, y) measures each heading from the +y axis. X1/Y1 point from A to B and X2/Y2
		// from C to B. The absolute difference ranges from 0 to 360 and is not folded to 180.
		// Example: A (0,-1), B (0,0), C (0,1) give headings 0 and 180, so 180 for a straight line.
		// z is ignored.
		float X1 = pointB.x - pointA.x;
		float Y1 = pointB.y - pointA.y;
		float X2 = pointB.x - pointC.x;
		float Y2 = pointB.y - pointC.y;
		float Angle1 = Mathf.Atan2(X1, Y1) * Mathf.Rad2Deg;
		float Angle2 = Mathf.Atan2(X2, Y2) * Mathf.Rad2Deg;
		float Angle = Angle2 - Angle1;
		Angle = Mathf.Abs(Angle);
		return Angle;
	}
	
	/// <summary>
	/// Начинаем проверку на то, на месте ли шары или еще двигаются
	/// </summary>
	public void CheckMovingWhiteBallInTable(bool start)
	{
		if (start)
		{
			// Higher angular drag makes a spinning ball settle sooner for the stop check.
			transform.GetComponent<Rigidbody>().angularDrag = 5;
			CheckMovingBallsCoroutine = StartCoroutine(CheckStopMovingAllBallsTrickMode());
		}
		else
		{
			// Only the last started check is stored, so a second start overwrites the handle.
			if (CheckMovingBallsCoroutine != null)
			{
				StopCoroutine(CheckMovingBallsCoroutine);
			}
		}
	}
	
	/// <summary>
	/// Проверка на остановку всех шаров на столе
	/// </summary>
	public IEnumerator CheckStopMovingAllBallsTrickMode()
	{
		// Checks once per physics step and only looks at the cue ball's speed.
		while (true)
		{
			yield return new WaitForFixedUpdate();
		
			if (gameObject.transform.GetComponent<Rigidbody>().velocity.sqrMagnitude >
			    Constance.MinVelocityBallsAfterHeSleep)
			{
				continue;
			}

			// Stopping here ends the coroutine at its next yield, so this pass finishes and the
			// stage is advanced once.
			CheckMovingWhiteBallInTable(false);
			gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
			switch (ConstanseTutorial.StageTutorial)
			{
				case 1:
					// The stage lives in a static field, so it survives the reload and Start reads
					// the new value.
					ConstanseTutorial.StageTutorial = 2;
					SceneManager.LoadScene(SceneManager.GetActiveScene().name);
					break;
				case 2:
					ConstanseTutorial.StageTutorial = 3;
					SceneManager.LoadScene(SceneManager.GetActiveScene().name);
					break;
				case 3:
					ConstanseTutorial.StageTutorial = 4;
					SceneManager.LoadScene(SceneManager.GetActiveScene().name);
					break;
				case 4:
					// Stage 4 does not reload; CompletedTutorial leaves the scene after its own
					// delay.
					StartCoroutine(CompletedTutorial());
					break;
			}
		}
	}

	/// <summary>
	/// Shows the completion panel, records level 1 as opened and stores its card data, then loads
	/// the "StartLoading" scene after one second.
	/// </summary>
	private IEnumerator CompletedTutorial()
	{
		_tutorialCompleted.SetActive(true);
		ProfilePlayer.GetLastOpenLevel = 1;
		ProfilePlayer.UpdateLastOpenLevel();
				
		//Добавили инфу в карточки
		ProfilePlayer.GetInFormationAboutLevel(1);
		ProfilePlayer.UpdateLevelDate(1, 0, true, 0);
		yield return new WaitForSeconds(1F);
		SceneManager.LoadScene("StartLoading");
	}

	/// <summary>
	/// Stage-4 aiming with a window of 56.5 to 60.3 degrees. The upper limit only clamps; reaching
	/// 56.5 completes the step by ending slow rotation, enabling the strike and removing the hints.
	/// Example: z 57 with result -1 gives 56, which is held at 56.5 and finishes the step.
	/// </summary>
	public void SlowRotateCue(float result)
	{
		Quaternion localRotationEnd = CueInBoard.transform.rotation;

		float z = localRotationEnd.eulerAngles.z + result;
		if (z >= 60.3F)
		{
			z = 60.3F;
			localRotationEnd.eulerAngles = new Vector3(localRotationEnd.eulerAngles.x, localRotationEnd.eulerAngles.y, z);
			CueInBoard.transform.rotation = localRotationEnd;
			if (result != 0)
			{
				DrawDirectionLines();
			}

		}
		else if (z <= 56.5F)
		{
			z = 56.5F;
			localRotationEnd.eulerAngles = new Vector3(localRotationEnd.eulerAngles.x, localRotationEnd.eulerAngles.y, z);
			CueInBoard.transform.rotation = localRotationEnd;

			DrawDirectionLines();
			CanSlowRotate = false;
			_strikePowerScriptTutorial.ShowLightStrikePower(true);
			_strikePowerScriptTutorial.CanStrike = true;
			_slowAimTutorial.DectiveLight();
			_tableControllerTutorialScene.DectiveYellowLine();
			_tableControllerTutorialScene.DectiveYellowLine();
		}
		else
		{
			localRotationEnd.eulerAngles = new Vector3(localRotationEnd.eulerAngles.x,
				localRotationEnd.eulerAngles.y, localRotationEnd.eulerAngles.z + result);

			CueInBoard.transform.rotation = localRotationEnd;
			DrawDirectionLines();
		}
	}
}
