/*
 * Static helpers for the match scene. They compute screen-scale factors against an 800x480
 * reference and convert positions between game-camera world space, the watch camera, screen pixels
 * and NGUI UI space. They also size the strike and pitch zones in UI units, classify fielder
 * positions, look up pitch guides, band swing timings and derive the pitch speed shown in the UI.
 * Cameras and game state are fetched through singleton managers on every call, so these functions
 * work only while the game and UI managers and their cameras exist. Zone sizes take two steps:
 * world corners are projected to screen pixels, then divided by resolutionToNGUI to get NGUI
 * units.
 */
using UnityEngine;

namespace Match
{
    /// <summary>
	/// 게임에서 지원하는 유틸리티 함수 모음
    /// </summary>
    public static class GameUtil {

		#region Room 선언 제거 177

		/// <summary>
		/// 공격,수비 팀의 모습을 바라보는 시점의 카메라 방향
		/// </summary>
		public static Vector3 aiSimulPitchStart = new Vector3(0, 1.7f, 18f);

		#endregion

		#region 자주 사용되는 카메라 바이패스 함수

		/// <summary>
		/// These accessors are resolved through the manager singletons on every read and are never
		/// cached, so they always return the cameras the managers currently hold.
		/// </summary>
		static Camera uiCam		{ get { return UIManager.uiMainMgr.uiCamera; } }
		static Camera gameCam	{ get { return Instance.gameMgr.gameCamera.camera; } }
		static Camera watchCam	{ get { return Instance.gameMgr.gameCamera.WatchCam; } }
		static bool isWatch		{ get { return Instance.gameMgr.isWatch; } }

		#endregion


		#region 스크린 변환 231

		public static float resolutionMax
		{
			// Uses the larger of the height and width ratios against 480x800. For a 1920x1080 size
			// the ratios are 2.25 and 2.4, so the result is 2.4.
			get { return Mathf.Max(NGUITools.screenSizeEx.y / 480f, NGUITools.screenSizeEx.x / 800f); }
		}

		public static float resolutionMin
		{
			// Uses the smaller of the two ratios, so for 1920x1080 the result is 2.25. Every
			// pixel-to-NGUI division in this class goes through this value.
			get { return Mathf.Min(NGUITools.screenSizeEx.y / 480f, NGUITools.screenSizeEx.x / 800f); }
		}

		public static float resolutionToNGUI
		{
			get { return resolutionMin; }
		}

		public static float resolutionToWorld
		{
			// Uses the real Screen size and is roughly the inverse of resolutionMin. For 1920x1080
			// the ratios are 480/1080 ≈ 0.444 and 800/1920 ≈ 0.417, so the result is 0.444.
			get { return Mathf.Max(480f / Screen.height, 800f / Screen.width); }
		}
		#endregion

		#region 현재 게임타겟과 NGUI 월드타겟을 스크린타겟으로 변환 258

		/// <summary>
		/// 월드좌표를 스크린 화면 좌표로 변환
		/// </summary>
		public static Vector2 GameWorldToScreen(Vector3 position)
		{
			// The screen z (depth from the camera) is dropped by the implicit conversion to
			// Vector2.
			return gameCam.WorldToScreenPoint(position);
		}

		/// <summary>
		/// 스크린 화면 좌표를 월드 좌표로 변환
		/// </summary>
		public static Vector3 ScreenToGameWorld(Vector3 position)
		{
			return gameCam.ScreenToWorldPoint(position);
		}

        /// <summary>
        /// NGUI 월드 좌표를 스크린 화면 좌표로 변환
        /// </summary>
        public static Vector2 NGUIWorldToScreen(Vector3 position)
        {
            // Like GameWorldToScreen, this returns only x and y, here for the UI camera.
            return uiCam.WorldToScreenPoint(position);
        }

        /// <summary>
        /// 스크린 화면 좌표를 NGUI 월드 좌표로 변환
        /// </summary>
        public static Vector3 ScreenToNGUIWorld(Vector3 position)
        {
            return uiCam.ScreenToWorldPoint(position);
        }

        /// <summary>
        /// 월드좌표를 월드 좌표(NGUI)로 변환
        /// </summary>
        public static Vector3 WorldToNGUIWorld(Vector3 position)
        {
            // Maps a game-world point to its place under the UI camera. z is then zeroed so that
            // widgets positioned this way sit on the UI plane.
            Vector3 temp = NGUIMath.WorldToLocalPoint(position, gameCam, uiCam, null);
            temp.z = 0;
            return temp;
        }

        /// <summary>
        /// 시점모드 월드 좌표 -> 시점모드 스크린 좌표 -> 스트라이크 존 보정 -> 스크린 좌표 -> 월드 좌표 (NGUI)로 변환
        /// </summary>
		public static Vector3 WatchWorldToNGUIWorld(Vector3 position, Vector3 strikeZonePos)
		{
            // Viewport coordinates are resolution-independent, so the watch camera's projection is
            // carried over to the UI camera's screen before any offset is applied.
            Vector3 temp = watchCam.WorldToViewportPoint(position);
            temp = uiCam.ViewportToScreenPoint(temp);

            // Projects the world strike-zone centre the same way, which shows where the watch view
            // would put the zone.
            Vector3 offset = watchCam.WorldToViewportPoint(Utility.strikeZoneCenter);
            offset = uiCam.ViewportToScreenPoint(offset);

            Vector3 strike = uiCam.WorldToScreenPoint(strikeZonePos);
            // Shifts the point by the gap between the given strike-zone pivot's real UI screen
            // position and that projected centre, so points line up with the on-screen zone widget
            // and not with the raw watch projection.
            temp += (strike - offset);
            
            // Converts back to UI world space only after the offset, because the offset is
            // measured in screen pixels.
            temp = uiCam.ScreenToWorldPoint(temp);
			return temp;
        }

        /// <summary>
        /// 월드 좌표(NGUI)를 월드 좌표로 변환
        /// </summary>
		public static Vector3 NGUIWorldToWorld(Vector3 position)
		{
			// Before projection, z is replaced with the game camera's screen depth of the world
			// origin.
			position.z = gameCam.WorldToScreenPoint(Vector3.zero).z;
			Vector3 ngui = uiCam.WorldToScreenPoint(position);
			return ScreenToGameWorld(ngui);
		}
		#endregion

		/// <summary>
		/// km -> 마일
		/// </summary>
		public static int ConvertMileToKM(float km)
		{
			//	1km -> 0.621371마일
			return Mathf.RoundToInt(km * 0.621371f);
		}

		#region 존 vs UI 스트라이크 존, 피치 존 가이드 영역 표시 523

		/// <summary>
		/// 월드 스트라이트 존을 UI 사이즈로 환산
		/// </summary>
		public static Rect GetStrikeZoneSize()
		{
            // The corners are centred on x = 0 and spread vertically around the strike-zone centre
            // height, both on the z = 0 plane.
            Vector3 start = new Vector3(-Utility.strikeZoneSize.width * 0.5f, Utility.strikeZoneCenter.y - Utility.strikeZoneSize.height * 0.5f, 0);
            Vector3 end = new Vector3(Utility.strikeZoneSize.width * 0.5f, Utility.strikeZoneCenter.y + Utility.strikeZoneSize.height * 0.5f, 0);

            Vector3 startScreen = GameWorldToScreen(start);
            Vector3 endScreen = GameWorldToScreen(end);

            Vector3 centerUi = WorldToNGUIWorld(Utility.strikeZoneCenter);
            // x and y hold the zone centre in UI space, not a corner. Example: a zone 200 px wide
            // on screen with resolutionToNGUI at 2.25 gives a width of about 88.9.
            return new Rect(centerUi.x, centerUi.y, (endScreen.x - startScreen.x) / resolutionToNGUI, (endScreen.y - startScreen.y) / resolutionToNGUI);
		}

		/// <summary>
		/// 월드 스트라이크존을 Watch UI 사이즈로 환산
		/// </summary>
		/// <example> position 은 반드시 Strike Zone Pivot 의 서브 오브젝트 위치 </example>
		public static Rect GetWatchStrikeZoneSize(Vector3 position)
		{
            Vector3 start = new Vector3(-Utility.strikeZoneSize.width * 0.5f, Utility.strikeZoneCenter.y - Utility.strikeZoneSize.height * 0.5f, 0);
            Vector3 end = new Vector3(Utility.strikeZoneSize.width * 0.5f, Utility.strikeZoneCenter.y + Utility.strikeZoneSize.height * 0.5f, 0);

            // Projects through the watch camera instead, so the size matches the watch view.
            Vector3 startScreen = watchCam.WorldToScreenPoint(start);
            Vector3 endScreen = watchCam.WorldToScreenPoint(end);

            // The rectangle origin is the strike-zone centre passed through WatchWorldToNGUIWorld,
            // aligned to the caller's pivot position.
            Vector3 all = WatchWorldToNGUIWorld(Utility.strikeZoneCenter, position);
            return new Rect(all.x, all.y, (endScreen.x - startScreen.x) / resolutionToNGUI, (endScreen.y - startScreen.y) / resolutionToNGUI);
        }

		/// <summary>
		/// 월드 피치존을 UI 사이즈로 환산
		/// </summary>
		public static Rect GetPitchZoneSize()
		{
            // Uses pitchZoneSize for the extent but keeps the strike-zone centre height, so both
            // zones share a vertical centre.
            Vector3 start = new Vector3(-Utility.pitchZoneSize.width * 0.5f, Utility.strikeZoneCenter.y - Utility.pitchZoneSize.height * 0.5f, 0);
            Vector3 end = new Vector3(Utility.pitchZoneSize.width * 0.5f, Utility.strikeZoneCenter.y + Utility.pitchZoneSize.height * 0.5f, 0);

            Vector3 startScreen = GameWorldToScreen(start);
            Vector3 endScreen = GameWorldToScreen(end);

            Vector3 centerUi = WorldToNGUIWorld(Utility.strikeZoneCenter);
			return new Rect(centerUi.x, centerUi.y, (endScreen.x - startScreen.x) / resolutionToNGUI, (endScreen.y - startScreen.y) / resolutionToNGUI);
        }

		/// <summary>
		/// Watch 모드의 공잡이 박스를 UI 사이즈(감지 지역만 표시, 좌측 하단)로 환산
		/// </summary>
		public static Rect GetWatchBallPickerSize(int width, int height)
		{
			// The pixel size is scaled to NGUI units and anchored at 0,0.
			return new Rect(0, 0, width / resolutionToNGUI, height / resolutionToNGUI);
        }
        #endregion

        /// <summary>
        /// 수비진 여부
        /// </summary>
        public static bool IsInFielder(E_PLAYER_POSITION position)
        {
			// Pitcher and catcher count here together with the four infield bases. Every other
			// value returns false.
			switch (position)
			{
				case E_PLAYER_POSITION.ePP_P:
				case E_PLAYER_POSITION.ePP_C:
				case E_PLAYER_POSITION.ePP_1B:
				case E_PLAYER_POSITION.ePP_2B:
				case E_PLAYER_POSITION.ePP_3B:
				case E_PLAYER_POSITION.ePP_SS:
					return true;
			}
            return false;
        }

		/// <summary>
		/// 외야수 여부
		/// </summary>
		public static bool IsOutFielder(E_PLAYER_POSITION position)
		{
			// Only the three outfield positions return true.
			switch (position)
			{
				case E_PLAYER_POSITION.ePP_LF:
				case E_PLAYER_POSITION.ePP_CF:
				case E_PLAYER_POSITION.ePP_RF:
					return true;
			}
			return false;
		}

		#region 스트라이크 - 피치 존 판별 524

		/// <summary>
		/// 스트라이크 존 판별
		/// </summary>
		public static bool IsStrike(Vector3 pos)
		{
			// The zone is recalculated before each test. Rect.Contains with a Vector3 checks only
			// x and y, so the ball's depth is ignored.
			Utility.CalcStrikeZone();
			return (Utility.strikeZoneSize.Contains(pos) == true);
		}
		#endregion

		/// <summary>
		/// 투구간의 투구 중인 공의 중심 지점 좌표 구하기
		/// </summary>
		public static bool GetBallPickingPosition(Vector2 start, Vector2 end, out Vector3 position)
		{
			// Only applies while the ball has z at 0 or above. Otherwise the output is zero and
			// the result is false.
			if (0f <= Instance.gameMgr.ballMgr.ballObject.transform.position.z)
			{
				Vector2 length = (end - start);
				// A is the distance from the spline start to the spline point at parameter 0.5. B
				// is the ball's current distance from that start.
				float sqrMagA = Vector3.Distance(Instance.gameMgr.ballMgr.splineZeroPos, Instance.gameMgr.ballMgr.splineBall.FindPosition(0.5f));
				float sqrMagB = Vector3.Distance(Instance.gameMgr.ballMgr.splineZeroPos, Instance.gameMgr.ballMgr.ballObject.transform.position);
				if (sqrMagB <= sqrMagA)
				{
					// Interpolates from start toward end by 1 - B/A. Example: A = 10 and B = 4
					// give start + 0.6 × (end - start). Once the ball is farther out than A, no
					// position is produced.
					position = length * (1.0f - sqrMagB / sqrMagA) + start;
					return true;
				}
			}
			position = Vector2.zero;
			return false;
		}

		#region 투구 UI 아이템 가이드 사이즈 666

		/// <summary>
		/// 투구 미터기의 최소 값
		/// </summary>
		public static Vector3 GetPitchingMeterMinSize()
		{
			// Both points lie on the z = 0 plane and are offset from each other by length. The
			// result is their difference after the game camera projects them.
			float length = 0f;
			Vector3 start = new Vector3(length * 0.5f, length * 0.5f, 0f);
			Vector3 end = new Vector3(start.x - length, start.y + length, 0f);
			Vector3 startScreen = GameWorldToScreen(start);
			Vector3 endScreen = GameWorldToScreen(end);
			return endScreen - startScreen;
		}

		#region 투구 방향 가이드 정보 711

		/// <summary>
		/// 투수의 투구 가이드 정보
		/// </summary>
		public static void GetPitchDirIndicatorsData(PitchType pitchType, out byte btTurn, out byte btCount)
		{
			// Reads the defending pitcher's stat for this pitch type and its table row by pitchID.
			PlayerPitchStat curPrs = Instance.gameMgr.defenseTeam.pitcher.playerStatus.GetPitch(pitchType);
            PlayerDefinePitch pData = PlayerDefinePitchTBL.GetData(curPrs.pitchID);

            // With no table row, both outputs are 0.
            if (pData == null)
            {
                btTurn = 0;
                btCount = 0;
                return;
            }

            btTurn = pData.pitchTurn;
            // The average is banded at 56, 71, 86, 101 and 121. Example: 70 uses the 5670 count
            // and 71 the 7185 count. Anything 121 or above uses 121150.
            if (curPrs.average < 56)
            {
                btCount = pData.pitchTurnCount4055;
            }
            else if (curPrs.average < 71)
            {
                btCount = pData.pitchTurnCount5670;
            }
            else if (curPrs.average < 86)
            {
                btCount = pData.pitchTurnCount7185;
            }
            else if (curPrs.average < 101)
            {
                btCount = pData.pitchTurnCount86100;
            }
            else if (curPrs.average < 121)
            {
                btCount = pData.pitchTurnCount101120;
            }
            else
            {
                btCount = pData.pitchTurnCount121150;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 수치화된 타격 타이밍 값을 Enum 값으로 변경
        /// </summary>
        public static SwingTiming ConvertTiming( float timing )
        {
            // The bounds are exclusive. Example: 0.5 is Normal, and both 0.95 and anything above
            // are VerySlow.
            if( timing < 0.05F )
                return SwingTiming.VeryFast;
            if( timing < 0.4F )
                return SwingTiming.Fast;
            if( timing < 0.6F )
                return SwingTiming.Normal;
            if( timing < 0.95F )
                return SwingTiming.Slow;
            return SwingTiming.VerySlow;
        }

		/// <summary>
		/// 타석 모습에서 보여지는 타이머 UI 크기 계산
		/// </summary>
		public static Vector2 CalcBatterTimingSize()
		{
			// The ball's z against the configured throw distance gives how far along the throw the
			// ball is.
			float z = Instance.gameMgr.ballMgr.ballObject.transform.position.z;
			float distance = GameConfigTBL.GetData(GameConfigType.ThrowDistance);
			float vScale = 1.0f;
			Vector3 min = GetPitchingMeterMinSize();
			// Scales the meter size linearly with that fraction: z = 0 gives zero and z = distance
			// gives the full size. vScale at 1 leaves it unchanged.
			return min * vScale * (z / distance) * resolutionToWorld;
		}

		/// <summary>
		/// 현재 공의 속도를 UI에 표시되는 km기준으로 변경
		/// </summary>
		public static int CalcPitchSpeedForUI( float ballSpeed )
		{
            // The speed factor comes from the current pitch's BallData, picked by pitchID and by
            // whether the defending side is AI.
            int pitchID = Instance.gameMgr.gameInfo.pitchID;
			bool isAI = Instance.gameMgr.defenseTeam.isAI;

			BallData data = BallDataTBL.GetBallData( pitchID, isAI );
			float distance = GameConfigTBL.GetData( GameConfigType.ThrowDistance );
			// Divides the throw distance by ballSpeed / 3.6, then multiplies by
			// throwViewThrowRatio and rounds. Example: distance 18, speed 36 and ratio 80 give 18
			// / 10 × 80 = 144. Missing data gives 0.
			return ( data != null ) ? Mathf.RoundToInt( ( distance / ( ballSpeed / 3.6f ) ) * data.throwViewThrowRatio) : 0;
		}

		/// <summary>
		/// 이전 투구의 속도를 UI에 표시되는 km기준으로 변경
		/// </summary>
		public static int PrvCalcPitchSpeedForUI(float ballSpeed)
		{
            // Same formula as CalcPitchSpeedForUI, but it reads prvPitchID, so it reports the
            // previous pitch.
            int pitchID = Instance.gameMgr.gameInfo.prvPitchID;
			bool isAI = Instance.gameMgr.defenseTeam.isAI;

			BallData data = BallDataTBL.GetBallData(pitchID, isAI);
			float distance = GameConfigTBL.GetData(GameConfigType.ThrowDistance);
			return (data != null) ? Mathf.RoundToInt( ( distance / ( ballSpeed / 3.6f ) ) * data.throwViewThrowRatio ) : 0;
		}
    }
}
