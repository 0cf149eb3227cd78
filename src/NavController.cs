/*
 * Drives a character along the navigation mesh through a per-frame step held in DelUpdate.
 * NormalUpdate dequeues a NavPoint, SetPoint picks its stopping distance, CheckConditionUpdate
 * starts movement once the point's condition returns false, and CheckRemainDestinationUpdate
 * tracks the agent until arrival, then releases the point and returns control to NormalUpdate.
 * NavStop ends movement and records a stop reason that the autopilot getters expose. On a path
 * exception it re-queues the last PointInfo target; otherwise it sets the stop flag and notifies
 * auto-hunting or the quest alarm. While stopped, Update runs no step until NavStart with a
 * target, NavResume or NavRelease clears the flag.
 */
using System.Collections.Generic;
using MMO;
using UnityEngine;
using UnityEngine.AI;

public class NavController : MonoBehaviour
{
	/// <summary>
	/// A queued destination with its path type and a start condition. Movement toward it begins
	/// only on a frame when CheckCondition returns false, so a point left with the default delegate
	/// starts on the first frame it is checked.
	/// </summary>
	public class NavPoint
	{
		public PathType _ePathTye;

		public Vector3 destination;

		public RVoidDelegate<bool> CheckCondition = () => false;

		public NavPoint()
		{
			_ePathTye = PathType.NONE;
			destination = Vector3.zero;
		}
	}

	private NavMeshAgent nav_mesh_agent;

	/// <summary>
	/// Taken from the ClassManager pool in Start, so AddPoint and Update need Start to have run
	/// first.
	/// </summary>
	private Queue<NavPoint> que_point;

	private NavPoint curr_point;

	/// <summary>
	/// Set by NavStop's normal branch; cleared by the targeted NavStart, NavResume and NavRelease,
	/// but not by the parameterless NavStart.
	/// </summary>
	private bool stop;

	/// <summary>
	/// The active per-frame step, switched among NormalUpdate, CheckConditionUpdate,
	/// CheckRemainDestinationUpdate and CheckRemainDestinationUpdate_Target as movement progresses.
	/// </summary>
	private VoidVoidDelegate DelUpdate;

	public bool isMoving;

	private NavMeshPath CalcPath;

	private NavMeshPath CalcPathTemp;

	/// <summary>
	/// True after a stop caused by a warp, a hit, manual input or abnormal behaviour while a quest
	/// or go-to is active; cleared by ResetReturnAutoPilot.
	/// </summary>
	private bool Return_AutoPilot;

	private eSTATUSPLAYER_AUTOPILOT preStatus_AutoPilot;

	/// <summary>
	/// The last PointInfo given to AddPoint, kept so an exception stop can re-queue its target and
	/// so the remaining waypoint count can be reported.
	/// </summary>
	private PointInfo _currentPoint;

	/// <summary>
	/// Summed length of the agent's path corners, refreshed each frame while moving and 0 when
	/// idle.
	/// </summary>
	public float remainDistance;

	private float baseOffset = 0.03f;

	/// <summary>
	/// Makes sure an agent exists but leaves it disabled; only NavStart and NavResume enable it,
	/// and NavStop and NavRelease disable it again.
	/// </summary>
	private void Awake()
	{
		nav_mesh_agent = GetComponent<NavMeshAgent>();
		if (nav_mesh_agent == null)
		{
			nav_mesh_agent = base.gameObject.AddComponent<NavMeshAgent>();
		}
		if (nav_mesh_agent != null)
		{
			nav_mesh_agent.enabled = false;
		}
	}

	public void Start()
	{
		que_point = ClassManager.Fetch<Queue<NavPoint>>();
		DelUpdate = NormalUpdate;
		CalcPath = new NavMeshPath();
		CalcPathTemp = new NavMeshPath();
		Return_AutoPilot = false;
		isMoving = false;
		_currentPoint = new PointInfo();
		preStatus_AutoPilot = eSTATUSPLAYER_AUTOPILOT.NONE;
		remainDistance = 0f;
	}

	private void Update()
	{
		if (!IsStop() && DelUpdate != null)
		{
			DelUpdate();
		}
	}

	public void Initialize(float _radius, float _height)
	{
		nav_mesh_agent.radius = _radius;
		nav_mesh_agent.height = _height;
	}

	public bool IsReturnAutoPilot()
	{
		return Return_AutoPilot;
	}

	public eSTATUSPLAYER_AUTOPILOT GetStatus_AutoPilot()
	{
		return preStatus_AutoPilot;
	}

	public void ResetReturnAutoPilot()
	{
		Return_AutoPilot = false;
		preStatus_AutoPilot = eSTATUSPLAYER_AUTOPILOT.NONE;
	}

	private void NormalUpdate()
	{
		if (curr_point == null && que_point.Count > 0)
		{
			SetPoint();
		}
	}

	/// <summary>
	/// Stopping distance by type: 0.8 for a quest NPC, 0 for portals, treasure, object NPCs, other
	/// objects and quest bosses, and 0.5 for everything else.
	/// </summary>
	private void SetPoint()
	{
		if (que_point.Count > 0)
		{
			curr_point = que_point.Dequeue();
			switch (curr_point._ePathTye)
			{
			case PathType.QUEST_NPC:
				nav_mesh_agent.stoppingDistance = 0.8f;
				break;
			case PathType.OBJ_PORTAL:
			case PathType.OBJ_TREASURE:
			case PathType.OBJ_NPC:
			case PathType.OBJ_ETC:
			case PathType.QUEST_BOSS:
				nav_mesh_agent.stoppingDistance = 0f;
				break;
			default:
				nav_mesh_agent.stoppingDistance = 0.5f;
				break;
			}
			DelUpdate = CheckConditionUpdate;
		}
	}

	/// <summary>
	/// When NavStart returns early because the character cannot move, DelUpdate stays on this step,
	/// so the start is retried every frame.
	/// </summary>
	private void CheckConditionUpdate()
	{
		if (!curr_point.CheckCondition())
		{
			NavStart();
		}
	}

	private void CheckDestinationUpdate()
	{
		if (!nav_mesh_agent.hasPath)
		{
			ClassManager.Release(ref curr_point);
			DelUpdate = NormalUpdate;
			remainDistance = 0f;
		}
	}

	/// <summary>
	/// A point released by NavStop leaves this step with a null point, so the null check is what
	/// hands control back to NormalUpdate after an outside stop.
	/// </summary>
	private void CheckRemainDestinationUpdate()
	{
		if (curr_point == null)
		{
			DelUpdate = NormalUpdate;
			remainDistance = 0f;
			return;
		}
		// Arrival happens when the remaining distance is within the stopping distance, for example
		// 0.4 remaining against 0.5.
		if (nav_mesh_agent.stoppingDistance >= nav_mesh_agent.remainingDistance)
		{
			eSTATUSPLAYER_AUTOPILOT eSTATUSPLAYER_AUTOPILOT2 = eSTATUSPLAYER_AUTOPILOT.DEST_STOP;
			PathType ePathTye = curr_point._ePathTye;
			if (ePathTye == PathType.QUEST_NPC)
			{
				eSTATUSPLAYER_AUTOPILOT2 = eSTATUSPLAYER_AUTOPILOT.QUEST_NPC_POINT;
			}
			// An ordinary stop is downgraded when the player is over 1 unit away on the horizontal
			// plane: destination (10,0,10) with the player at (10,0,12) gives 2, so
			// DEST_STOP_EXCEPTIN is reported.
			if (eSTATUSPLAYER_AUTOPILOT2 == eSTATUSPLAYER_AUTOPILOT.DEST_STOP && WorldMap_FieldManager.instance != null)
			{
				WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if (localPlayerController != null && Vector2.Distance(new Vector2(curr_point.destination.x, curr_point.destination.z), new Vector2(localPlayerController.transform.position.x, localPlayerController.transform.position.z)) > 1f)
				{
					eSTATUSPLAYER_AUTOPILOT2 = eSTATUSPLAYER_AUTOPILOT.DEST_STOP_EXCEPTIN;
				}
			}
			// Released before NavStop, so NavStop finds no point of its own to release.
			ClassManager.Release(ref curr_point);
			NavStop(eSTATUSPLAYER_AUTOPILOT2);
			DelUpdate = NormalUpdate;
			remainDistance = 0f;
		}
		else
		{
			// A path flagged as present but without corners stops with the exception status, which
			// makes NavStop re-queue the last target for another attempt.
			if (nav_mesh_agent.path.corners.Length == 0 && nav_mesh_agent.hasPath)
			{
				NavStop(eSTATUSPLAYER_AUTOPILOT.NAVCONTROLLER_EXCEPTION);
				LogMgr.LogWarning(LogEnum.Default, "[Error] NavMesh Path not exist....(Unity 2017.1.1p3 에서 발생 하는것으로 추측중)");
			}
			// Debug lines are drawn 0.3 above each corner so they show above the ground.
			for (int i = 0; i < nav_mesh_agent.path.corners.Length - 1; i++)
			{
				Vector3 from = nav_mesh_agent.path.corners[i];
				from.y += 0.3f;
				Vector3 to = nav_mesh_agent.path.corners[i + 1];
				to.y += 0.3f;
				Debug.DrawLine(from, to, Color.red);
			}
			if (nav_mesh_agent.hasPath)
			{
				// Corners (0,0,0), (3,0,4) and (3,0,10) give segments of 5 and 6, so
				// remainDistance becomes 11.
				float pathLength = 0f;
				for (int j = 0; j < nav_mesh_agent.path.corners.Length - 1; j++)
				{
					Vector3 corner = nav_mesh_agent.path.corners[j];
					Vector3 nextCorner = nav_mesh_agent.path.corners[j + 1];
					pathLength += Vector3.Distance(corner, nextCorner);
				}
				remainDistance = pathLength;
			}
		}
	}

	/// <summary>
	/// Arrival check for the targeted NavStart; no queued point is involved, so it only stops with
	/// DEST_STOP.
	/// </summary>
	private void CheckRemainDestinationUpdate_Target()
	{
		if (nav_mesh_agent.stoppingDistance >= nav_mesh_agent.remainingDistance)
		{
			NavStop(eSTATUSPLAYER_AUTOPILOT.DEST_STOP);
			DelUpdate = NormalUpdate;
			remainDistance = 0f;
		}
	}

	/// <summary>
	/// Moves toward curr_point, so it needs a dequeued point, as set up by SetPoint before
	/// CheckConditionUpdate calls it. The path is computed into CalcPath and given to the agent,
	/// and DelUpdate then switches to arrival tracking. Trips longer than 5 units outside the mine
	/// sub-scene also call the vehicle button handler when the player has a vehicle id and is not
	/// riding.
	/// </summary>
	public void NavStart()
	{
		bool useFreeCamera = GlobalUtil.GetUseFreeCamera();
		WorldMap_PC_Controller pcController = base.gameObject.GetComponent<WorldMap_PC_Controller>();
		if (pcController != null)
		{
			if (!pcController.pcState.CanMove())
			{
				return;
			}
			if (useFreeCamera && pcController.IsLocalPlayer())
			{
				MainCameraManager.instance.ResetCameraRotate(true);
			}
		}
		else if (useFreeCamera)
		{
			WorldMap_PC_LobbyController lobbyController = base.gameObject.GetComponent<WorldMap_PC_LobbyController>();
			if (lobbyController != null && lobbyController.IsLocalPlayer())
			{
				MainCameraManager.instance.ResetCameraRotate(true);
			}
		}
		isMoving = true;
		nav_mesh_agent.enabled = true;
		// Drops any earlier path before the properties and the new path are applied.
		nav_mesh_agent.ResetPath();
		SetProperty();
		// NavStop sets CalcPath to null, so it is rebuilt here.
		if (CalcPath == null)
		{
			CalcPath = new NavMeshPath();
		}
		else
		{
			CalcPath.ClearCorners();
		}
		// False means the agent was inactive or the path was invalid; the stop then uses NONE and
		// DelUpdate is left unchanged.
		if (CalculatePath(curr_point.destination, CalcPath))
		{
			// With a partial path, the end of what was found and the final destination go to the
			// guide manager for a substitute destination.
			if (CalcPath.status == NavMeshPathStatus.PathPartial)
			{
				LogMgr.LogWarning(LogEnum.Default, "[ReCalculatePath] Navigation 경로 계산을 다시 한번 더 합니다.");
				ReCalculatePath(curr_point.destination, CalcPath.corners, CalcPath);
			}
			// A failed SetPath is only logged; the start status and the step switch still happen.
			bool isPathSet = nav_mesh_agent.SetPath(CalcPath);
			if (!isPathSet)
			{
				LogMgr.LogWarning(LogEnum.Default, "[Error] NavMeshPath SetPath");
			}
			preStatus_AutoPilot = eSTATUSPLAYER_AUTOPILOT.NAVCONTROLLER_START;
		}
		else
		{
			LogMgr.LogWarning(LogEnum.Default, "[Error] Navigation 경로 계산이 실패했습니다.");
			NavStop(eSTATUSPLAYER_AUTOPILOT.NONE);
			return;
		}
		DelUpdate = CheckRemainDestinationUpdate;
		// A path of 4.2 units returns here, so no vehicle is called.
		if (CalcPath != null && GetRemainDistance() <= 5f)
		{
			return;
		}
		if (GlobalUtil.GetApplicationLoaded_SubSceneType(null) != E_FIELDSCENE_SUBTYPE.MINE)
		{
			if (WorldMap_FieldManager.instance != null)
			{
				WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if (localPlayerController.vehicleID > 0 && !localPlayerController.pcState.IsRide)
				{
					localPlayerController.BtnEventVehicle(null);
				}
			}
			else if (WorldMapLobby.instance != null)
			{
				WorldMap_PC_LobbyController lobbyPlayerController = WorldMapLobby.instance.GetLocalPlayerController();
				if (lobbyPlayerController.vehicleID > 0 && !lobbyPlayerController.isRide)
				{
					lobbyPlayerController.BtnEventVehicle(null);
				}
			}
		}
	}

	/// <summary>
	/// Moves straight to a position using the agent's own SetDestination, with no queue, condition
	/// or path-status check. The attack area becomes the stopping distance, so the default of 0
	/// walks right onto the point.
	/// </summary>
	public void NavStart(Vector3 _targetPos, float _moveSpeed, float _attackArea = 0f)
	{
		bool useFreeCamera = GlobalUtil.GetUseFreeCamera();
		WorldMap_PC_Controller pcController = base.gameObject.GetComponent<WorldMap_PC_Controller>();
		if (pcController != null)
		{
			if (!pcController.pcState.CanMove())
			{
				return;
			}
			if (useFreeCamera && pcController.IsLocalPlayer())
			{
				MainCameraManager.instance.ResetCameraRotate(false);
			}
		}
		else if (useFreeCamera)
		{
			WorldMap_PC_LobbyController lobbyController = base.gameObject.GetComponent<WorldMap_PC_LobbyController>();
			if (lobbyController != null && lobbyController.IsLocalPlayer())
			{
				MainCameraManager.instance.ResetCameraRotate(false);
			}
		}
		isMoving = true;
		nav_mesh_agent.enabled = true;
		nav_mesh_agent.ResetPath();
		nav_mesh_agent.speed = _moveSpeed;
		nav_mesh_agent.stoppingDistance = _attackArea;
		stop = false;
		SetProperty();
		nav_mesh_agent.SetDestination(_targetPos);
		DelUpdate = CheckRemainDestinationUpdate_Target;
	}

	/// <summary>
	/// Overrides the radius to 0.25 on every call, so a radius set by Initialize lasts only until
	/// the next start or ride change. The agent neither repaths nor crosses off-mesh links on its
	/// own.
	/// </summary>
	public void SetProperty()
	{
		nav_mesh_agent.autoBraking = false;
		nav_mesh_agent.baseOffset = baseOffset;
		nav_mesh_agent.radius = 0.25f;
		nav_mesh_agent.angularSpeed = 120f;
		nav_mesh_agent.acceleration = 200f;
		nav_mesh_agent.avoidancePriority = 40;
		nav_mesh_agent.obstacleAvoidanceType = ObstacleAvoidanceType.LowQualityObstacleAvoidance;
		nav_mesh_agent.autoTraverseOffMeshLink = false;
		nav_mesh_agent.autoRepath = false;
	}

	public void ChangeMoveSpeed(float _moveSpeed)
	{
		nav_mesh_agent.speed = _moveSpeed;
	}

	/// <summary>
	/// The exception branch tears down the agent and path but keeps isMoving and stop, then
	/// re-queues the last PointInfo target, so NormalUpdate retries it on the next frame. The other
	/// branch only forwards DEST_STOP to auto-hunting when nothing is moving. When moving, it
	/// records the status, sets Return_AutoPilot, stops and disables the agent, releases the point
	/// and path, hides the auto-hunting UI and notifies auto-hunting or the quest alarm.
	/// </summary>
	public void NavStop(eSTATUSPLAYER_AUTOPILOT _eStatus)
	{
		if (_eStatus == eSTATUSPLAYER_AUTOPILOT.NAVCONTROLLER_EXCEPTION)
		{
			if (nav_mesh_agent.isActiveAndEnabled)
			{
				nav_mesh_agent.Stop();
				nav_mesh_agent.enabled = false;
			}
			if (CalcPath != null)
			{
				CalcPath.ClearCorners();
			}
			CalcPath = null;
			if (curr_point != null)
			{
				ClassManager.Release(ref curr_point);
			}
			DelUpdate = NormalUpdate;
			remainDistance = 0f;
			// Built with new rather than taken from the pool, with the default start condition.
			NavPoint point_ = new NavPoint
			{
				destination = _currentPoint.position,
				_ePathTye = _currentPoint._ePathTye
			};
			que_point.Enqueue(point_);
		}
		else
		{
			if (!isMoving)
			{
				if (NetworkData.UserInfo.instance.IsAutoPilot() && _eStatus == eSTATUSPLAYER_AUTOPILOT.DEST_STOP && WorldMap_FieldManager.instance != null)
				{
					WorldMap_FieldManager.instance.NavStopAndAutoHunting();
				}
				return;
			}
			preStatus_AutoPilot = _eStatus;
			if (_eStatus == eSTATUSPLAYER_AUTOPILOT.DEST_STOP && QuestGuideManager.instance != null)
			{
				QuestGuideManager.instance.UpdateFirstNPC_Alarm();
			}
			// This switch runs before the next one, so for PALYERMANUAL_MOVE the go-to check below
			// sees the state after it may have been cleared here.
			switch (_eStatus)
			{
			case eSTATUSPLAYER_AUTOPILOT.PLAYER_DIE:
			case eSTATUSPLAYER_AUTOPILOT.AUTO_HUNTING:
			case eSTATUSPLAYER_AUTOPILOT.DEST_STOP:
			case eSTATUSPLAYER_AUTOPILOT.CHEAT_EXECUTE:
			case eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_MOVE:
				if (NetworkData.UserInfo.instance.IsAutoPilot_GoTo())
				{
					NetworkData.UserInfo.instance.SetAutoPilot_GoTo(null, -1);
				}
				break;
			}
			switch (_eStatus)
			{
			case eSTATUSPLAYER_AUTOPILOT.FIELD_WARP:
			case eSTATUSPLAYER_AUTOPILOT.PLAYER_HIT:
			case eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_MOVE:
			case eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_ATTACK:
			case eSTATUSPLAYER_AUTOPILOT.PLAYER_ABNORMAL_BEHAVIOR:
				if (NetworkData.UserInfo.instance.GetCurrentQuestID() != -1 || NetworkData.UserInfo.instance.IsAutoPilot_GoTo())
				{
					Return_AutoPilot = true;
				}
				else
				{
					Return_AutoPilot = false;
				}
				break;
			case eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK:
				if (NetworkData.UserInfo.instance.IsAutoPilot_GoTo())
				{
					NetworkData.UserInfo.instance.ResetAutoPilot_GoTo();
				}
				Return_AutoPilot = false;
				break;
			default:
				Return_AutoPilot = false;
				break;
			}
			stop = true;
			isMoving = false;
			if (GlobalUtil.GetUseFreeCamera())
			{
				WorldMap_PC_Controller pcController = base.gameObject.GetComponent<WorldMap_PC_Controller>();
				if (pcController != null)
				{
					if (pcController.IsLocalPlayer())
					{
						MainCameraManager.instance.ResetCameraRotate(false);
					}
				}
				else
				{
					WorldMap_PC_LobbyController lobbyController = base.gameObject.GetComponent<WorldMap_PC_LobbyController>();
					if (lobbyController != null && lobbyController.IsLocalPlayer())
					{
						MainCameraManager.instance.ResetCameraRotate(false);
					}
				}
			}
			// Clears the stored PointInfo, so a later exception stop re-queues whatever Reset
			// leaves in it.
			_currentPoint.Reset();
			if (nav_mesh_agent.isActiveAndEnabled)
			{
				nav_mesh_agent.Stop();
				nav_mesh_agent.enabled = false;
			}
			if (CalcPath != null)
			{
				CalcPath.ClearCorners();
			}
			CalcPath = null;
			if (curr_point != null)
			{
				ClassManager.Release(ref curr_point);
			}
			remainDistance = 0f;
			UI_AutoHunting.instance.Display(false);
			if (NetworkData.UserInfo.instance.IsAutoPilot())
			{
				switch (_eStatus)
				{
				case eSTATUSPLAYER_AUTOPILOT.DEST_STOP:
					if (WorldMap_FieldManager.instance != null)
					{
						WorldMap_FieldManager.instance.NavStopAndAutoHunting();
					}
					break;
				case eSTATUSPLAYER_AUTOPILOT.QUEST_NPC_POINT:
					if (UI_WorldQuest_Alarm.instance != null)
					{
						UI_WorldQuest_Alarm.instance.ExecuteTargetNPC_NavControllerStop();
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Pause tied to the last stop reason: 1 second after entering a portal and 0.5 otherwise,
	/// including field warps.
	/// </summary>
	public float GetDelayTime_AutoPilot()
	{
		float result = 0f;
		switch (preStatus_AutoPilot)
		{
		case eSTATUSPLAYER_AUTOPILOT.ENTER_PORTAL:
			result = 1f;
			break;
		case eSTATUSPLAYER_AUTOPILOT.FIELD_WARP:
			result = 0.5f;
			break;
		default:
			result = 0.5f;
			break;
		}
		return result;
	}

	/// <summary>
	/// Leaves DelUpdate as it was, so the step active before the stop continues.
	/// </summary>
	public void NavResume()
	{
		stop = false;
		isMoving = true;
		if (GlobalUtil.GetUseFreeCamera())
		{
			WorldMap_PC_Controller pcController = base.gameObject.GetComponent<WorldMap_PC_Controller>();
			if (pcController != null)
			{
				if (pcController.IsLocalPlayer())
				{
					MainCameraManager.instance.ResetCameraRotate(true);
				}
			}
			else
			{
				WorldMap_PC_LobbyController lobbyController = base.gameObject.GetComponent<WorldMap_PC_LobbyController>();
				if (lobbyController != null && lobbyController.IsLocalPlayer())
				{
					MainCameraManager.instance.ResetCameraRotate(true);
				}
			}
		}
		nav_mesh_agent.enabled = true;
		nav_mesh_agent.Resume();
	}

	/// <summary>
	/// A full reset: every queued point and the current point go back to the pool, and the stop
	/// flag is cleared so Update runs again. The autopilot status and Return_AutoPilot stay
	/// unchanged, and no other system is notified.
	/// </summary>
	public void NavRelease()
	{
		while (que_point.Count > 0)
		{
			NavPoint point_ = que_point.Dequeue();
			ClassManager.Release(ref point_);
		}
		if (curr_point != null)
		{
			ClassManager.Release(ref curr_point);
		}
		DelUpdate = NormalUpdate;
		stop = false;
		isMoving = false;
		if (GlobalUtil.GetUseFreeCamera())
		{
			WorldMap_PC_Controller pcController = base.gameObject.GetComponent<WorldMap_PC_Controller>();
			if (pcController != null)
			{
				if (pcController.IsLocalPlayer())
				{
					MainCameraManager.instance.ResetCameraRotate(false);
				}
			}
			else
			{
				WorldMap_PC_LobbyController lobbyController = base.gameObject.GetComponent<WorldMap_PC_LobbyController>();
				if (lobbyController != null && lobbyController.IsLocalPlayer())
				{
					MainCameraManager.instance.ResetCameraRotate(false);
				}
			}
		}
		if (nav_mesh_agent != null)
		{
			nav_mesh_agent.enabled = false;
		}
		remainDistance = 0f;
		if (_currentPoint != null)
		{
			_currentPoint.Reset();
		}
	}

	/// <summary>
	/// Copies the position and type into a new point with the default condition, so it starts on
	/// the first frame it is checked. The PointInfo is kept for retries and the waypoint count.
	/// </summary>
	public void AddPoint(PointInfo _nextPoint)
	{
		NavPoint point_ = new NavPoint
		{
			destination = _nextPoint.position,
			_ePathTye = _nextPoint._ePathTye
		};
		_currentPoint = _nextPoint;
		que_point.Enqueue(point_);
	}

	/// <summary>
	/// Does not update _currentPoint, so an exception stop re-queues the last PointInfo target, not
	/// this point.
	/// </summary>
	public void AddPoint(NavPoint point_)
	{
		que_point.Enqueue(point_);
	}

	public bool IsStop()
	{
		return stop;
	}

	public void SetMoveSpeed(float move_speed_)
	{
		nav_mesh_agent.speed = move_speed_;
	}

	/// <summary>
	/// Returns zero while the agent is disabled, which cannot be told apart from a real position at
	/// the origin.
	/// </summary>
	public Vector3 GetNextPoint()
	{
		if (nav_mesh_agent.isActiveAndEnabled)
		{
			return nav_mesh_agent.nextPosition;
		}
		return Vector3.zero;
	}

	public Vector3 GetVelocity()
	{
		if (nav_mesh_agent.isActiveAndEnabled)
		{
			return nav_mesh_agent.velocity;
		}
		return Vector3.zero;
	}

	public int GetRemainPathWayCount()
	{
		if (_currentPoint == null)
		{
			return -1;
		}
		return _currentPoint._remainPathWayCount;
	}

	/// <summary>
	/// Sums the segment lengths between CalcPath corners; with fewer than two corners the result is
	/// 0.
	/// </summary>
	public float GetRemainDistance()
	{
		float pathLength = 0f;
		for (int i = 0; i < CalcPath.corners.Length - 1; i++)
		{
			pathLength += Vector3.Distance(CalcPath.corners[i], CalcPath.corners[i + 1]);
		}
		return pathLength;
	}

	/// <summary>
	/// Returns true for complete paths, including ones with no corners, and for partial paths. It
	/// returns false only for an inactive agent or an invalid path.
	/// </summary>
	public bool CalculatePath(Vector3 _to, NavMeshPath _path)
	{
		if (!nav_mesh_agent.isActiveAndEnabled)
		{
			return false;
		}
		nav_mesh_agent.CalculatePath(_to, _path);
		switch (_path.status)
		{
		case NavMeshPathStatus.PathComplete:
			if (_path.corners.Length == 0)
			{
				LogMgr.LogWarning(LogEnum.Default, "[Error] Path 경로가 생생되지 않았습니다.");
			}
			else
			{
				LogMgr.LogWarning(LogEnum.Default, "[Success] Path Complete Calculate - 최종 목표점이 현재 NavMesh안에 있음");
			}
			break;
		case NavMeshPathStatus.PathPartial:
			LogMgr.LogWarning(LogEnum.Default, "[Error] Path Partial Calculate - 최종 목표점이 다른 NavMesh안에 있음");
			break;
		case NavMeshPathStatus.PathInvalid:
			LogMgr.LogWarning(LogEnum.Default, "[Error] Path Invalid Calculate - 최종 목표점이 NavMesh안에 없음");
			return false;
		}
		return true;
	}

	private void ReCalculatePath(Vector3 _final_dest, NavMeshPath _pathContainer)
	{
		if (!(_final_dest == Vector3.zero) && PathGuideManager.instance != null)
		{
			Vector3 guideDestination = PathGuideManager.instance.Modify_Destination(CommonMethod.GetCurrentSceneName(), _final_dest, _final_dest);
			if (guideDestination != Vector3.zero)
			{
				_pathContainer.ClearCorners();
				CalculatePath(guideDestination, _pathContainer);
			}
		}
	}

	/// <summary>
	/// When the guide manager returns zero, the partial path in the container is kept. Otherwise
	/// the container is refilled toward the guide destination, and the result of that calculation
	/// is not checked again.
	/// </summary>
	private void ReCalculatePath(Vector3 _final_dest, Vector3[] _old_pathCorners, NavMeshPath _pathContainer)
	{
		Vector3 pathEnd = GetPathEnd(_old_pathCorners);
		if (pathEnd == Vector3.zero)
		{
			return;
		}
		if (PathGuideManager.instance != null)
		{
			Vector3 guideDestination = PathGuideManager.instance.Modify_Destination(CommonMethod.GetCurrentSceneName(), pathEnd, _final_dest);
			if (guideDestination != Vector3.zero)
			{
				if (_currentPoint != null && _currentPoint._remainPathWayCount == -1)
				{
					_currentPoint._remainPathWayCount = 0;
				}
				_pathContainer.ClearCorners();
				CalculatePath(guideDestination, _pathContainer);
			}
		}
	}

	/// <summary>
	/// A zero vector means no usable end, and the caller returns on it.
	/// </summary>
	private Vector3 GetPathEnd(Vector3[] _pathCorners)
	{
		if (_pathCorners.Length < 2)
		{
			return Vector3.zero;
		}
		return _pathCorners[_pathCorners.Length - 1];
	}

	/// <summary>
	/// Uses CalcPathTemp so the movement path in CalcPath is left alone. The agent is disabled
	/// while idle, so this returns false unless movement is active.
	/// </summary>
	public bool IsActive_FieldArea(Vector3 _pos)
	{
		if (CalcPathTemp == null)
		{
			CalcPathTemp = new NavMeshPath();
		}
		else
		{
			CalcPathTemp.ClearCorners();
		}
		if (CalculatePath(_pos, CalcPathTemp) && CalcPathTemp.status == NavMeshPathStatus.PathComplete)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Takes the vehicle's offset while riding, otherwise 0.03, and applies it at once through
	/// SetProperty.
	/// </summary>
	public void SetRideSetting(int _vehicleID, bool _isRide)
	{
		baseOffset = 0.03f;
		if (GlobalUtil.GetVehicleManager() != null)
		{
			baseOffset = (_isRide ? GlobalUtil.GetVehicleManager().GetVehicleNavOffset(_vehicleID) : 0.03f);
		}
		SetProperty();
	}

	public Vector3 GetCurrentNavMeshDestination()
	{
		if (nav_mesh_agent != null)
		{
			return nav_mesh_agent.destination;
		}
		return Vector3.zero;
	}
}
