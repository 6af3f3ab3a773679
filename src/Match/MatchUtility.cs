using UnityEngine;

namespace Match
{
	/// <summary>
	/// The field and the rules in numbers: base positions (home at the origin, +z to center
	/// field, first base on +x; 27.43 m between bases), fielders' starting spots, the strike
	/// zone, status scaling and the random checks the match uses.
	/// </summary>
	public static partial class Utility
	{
		public const float baseDistance = 27.43f;
		static readonly float half = baseDistance / Mathf.Sqrt(2f);

		/// <summary>The strike zone as seen from the catcher (x across, y height), set by CalcStrikeZone.</summary>
		public static Rect strikeZoneSize { get; private set; }
		public static Vector2 strikeZoneCenter { get; private set; }
		/// <summary>Where a pitch may be aimed: the zone with its border.</summary>
		public static Rect pitchZoneSize { get; private set; }

		static Utility()
		{
			SetStrikeZone(0.43f, 0.6f, 0.8f);
		}

		static void SetStrikeZone(float width, float height, float centerY)
		{
			strikeZoneCenter = new Vector2(0f, centerY);
			strikeZoneSize = new Rect(-width * 0.5f, centerY - height * 0.5f, width, height);
			float w = width * 1.6f, h = height * 1.6f;
			pitchZoneSize = new Rect(-w * 0.5f, centerY - h * 0.5f, w, h);
		}

		/// <summary>Strike zone from the game config table (falls back to a regulation zone).</summary>
		public static void CalcStrikeZone()
		{
			float w = GameConfigTBL.GetData(GameConfigType.StrikeZoneWidth);
			float h = GameConfigTBL.GetData(GameConfigType.StrikeZoneHeight);
			float y = GameConfigTBL.GetData(GameConfigType.StrikeZonePosY);
			if (w <= 0f || h <= 0f)
			{
				w = 0.43f; h = 0.6f; y = 0.8f;
			}
			SetStrikeZone(w, h, y);
		}

		/// <summary>Base by number: 1, 2, 3; 0 and 4 are home plate.</summary>
		public static Vector3 GetBasePos(int baseNo)
		{
			switch (baseNo)
			{
				case 1: return new Vector3(half, 0f, half);
				case 2: return new Vector3(0f, 0f, half * 2f);
				case 3: return new Vector3(-half, 0f, half);
				default: return Vector3.zero;
			}
		}

		public static Vector3 GetBasePos(BaseType type)
		{
			switch (type)
			{
				case BaseType.Base_1: return GetBasePos(1);
				case BaseType.Base_2: return GetBasePos(2);
				case BaseType.Base_3: return GetBasePos(3);
				default: return GetBasePos(0);
			}
		}

		/// <summary>Where each player stands when the pitch starts (batter's box by his side).</summary>
		public static Vector3 GetDefaultPosition(E_PLAYER_POSITION role, bool isLeftHand)
		{
			switch (role)
			{
				case E_PLAYER_POSITION.ePP_BATTER:		return new Vector3(isLeftHand ? 0.9f : -0.9f, 0f, 0.3f);
				case E_PLAYER_POSITION.ePP_P:			return new Vector3(0f, 0.25f, 18.44f);
				case E_PLAYER_POSITION.ePP_C:			return new Vector3(0f, 0f, -1.2f);
				case E_PLAYER_POSITION.ePP_1B:			return GetBasePos(1) + new Vector3(1.5f, 0f, 4f);
				case E_PLAYER_POSITION.ePP_2B:			return new Vector3(9f, 0f, 36f);
				case E_PLAYER_POSITION.ePP_3B:			return GetBasePos(3) + new Vector3(-1.5f, 0f, 4f);
				case E_PLAYER_POSITION.ePP_SS:			return new Vector3(-9f, 0f, 36f);
				case E_PLAYER_POSITION.ePP_LF:			return new Vector3(-30f, 0f, 75f);
				case E_PLAYER_POSITION.ePP_CF:			return new Vector3(0f, 0f, 90f);
				case E_PLAYER_POSITION.ePP_RF:			return new Vector3(30f, 0f, 75f);
				case E_PLAYER_POSITION.ePP_RUNNER_1B:	return GetBasePos(1);
				case E_PLAYER_POSITION.ePP_RUNNER_2B:	return GetBasePos(2);
				case E_PLAYER_POSITION.ePP_RUNNER_3B:	return GetBasePos(3);
				case E_PLAYER_POSITION.ePP_JUDGE_H:		return new Vector3(0f, 0f, -2.2f);
				case E_PLAYER_POSITION.ePP_JUDGE_1B:	return GetBasePos(1) + new Vector3(3f, 0f, -1f);
				case E_PLAYER_POSITION.ePP_JUDGE_2B:	return GetBasePos(2) + new Vector3(-3f, 0f, 3f);
				case E_PLAYER_POSITION.ePP_JUDGE_3B:	return GetBasePos(3) + new Vector3(-3f, 0f, -1f);
			}
			return Vector3.zero;
		}

		/// <summary>How far the point is short of the fence in its direction (m; negative beyond it).</summary>
		public static float GetFenseDistance(Vector3 pos)
		{
			float lr = Mathf.Atan2(pos.x, pos.z) * Mathf.Rad2Deg;
			return PhysicsUtil.GetFenceDistance(lr) - new Vector2(pos.x, pos.z).magnitude;
		}

		/// <summary>A status (0..100) scaled between worst (0) and best (100).</summary>
		public static float CalcStatus(float best, float worst, float status)
		{
			return Mathf.Lerp(worst, best, Mathf.Clamp01(status / 100f));
		}

		public static float CalcStatus(GameConfigType best, GameConfigType worst, float status)
		{
			return CalcStatus(GameConfigTBL.GetData(best), GameConfigTBL.GetData(worst), status);
		}

		public static float CalcStatus(GameRuleData best, GameRuleData worst, float status)
		{
			return CalcStatus(GameRuleTBL.GetData(best), GameRuleTBL.GetData(worst), status);
		}

		/// <summary>Where value lies between min (0) and max (1), not clamped.</summary>
		public static float Ratio(float min, float max, float value)
		{
			return Mathf.Approximately(max, min) ? 0f : (value - min) / (max - min);
		}

		/// <summary>True with the given chance in percent.</summary>
		public static bool CheckRandomPer100(float percent)
		{
			return Random.Range(0f, 100f) < percent;
		}

		/// <summary>isThrow: the throwing hand, else the batting side (a switch hitter bats left).</summary>
		public static bool IsLeftHand(bool isThrow, PlayerHand hand)
		{
			if (isThrow)
				return hand == PlayerHand.LTRH || hand == PlayerHand.LTLH;
			return hand == PlayerHand.RTLH || hand == PlayerHand.LTLH || hand == PlayerHand.RTBH;
		}

		public static bool IsLeftPitch(PlayerPitcherHand hand)
		{
			return hand == PlayerPitcherHand.L_Over || hand == PlayerPitcherHand.L_Side || hand == PlayerPitcherHand.L_Under;
		}

		/// <summary>Delay before a runner breaks for the steal: shorter for fast runners, wider spread for the AI.</summary>
		public static float GetRandomStealDelayTime(bool isAI, float speed)
		{
			float min = GameConfigTBL.GetData(isAI ? GameConfigType.StealStartTimeMinAI : GameConfigType.StealStartTimeMin);
			float max = GameConfigTBL.GetData(isAI ? GameConfigType.StealStartTimeMaxAI : GameConfigType.StealStartTimeMax);
			if (max <= min) { min = 0.1f; max = 0.5f; }
			float t = Random.Range(min, max);
			return Mathf.Lerp(t, min, Mathf.Clamp01(speed / 100f) * 0.5f);
		}

		// callers in namespace Match reach these through this class
		public static int CompareByStaffGrade(StaffBase left, StaffBase right) { return global::Staff.Utility.CompareByStaffGrade(left, right); }
		public static int CompareByStaffKind(StaffBase left, StaffBase right) { return global::Staff.Utility.CompareByStaffKind(left, right); }
		public static int CompareByStaffPosition(StaffBase left, StaffBase right) { return global::Staff.Utility.CompareByStaffPosition(left, right); }
		public static ItemTBLData GetItemData(int itemID) { return global::Manage.Utility.GetItemData(itemID); }
		public static int GetMaxPlayerLevel(int playerKind, int breakValue) { return global::Manage.Utility.GetMaxPlayerLevel(playerKind, breakValue); }
		public static float GetFovValue(float shakeTime, float shakeCycleTime) { return CameraShake.Utility.GetFovValue(shakeTime, shakeCycleTime); }

		/// <summary>The pitcher's mood leaving the field, from his team's margin after the half inning.</summary>
		public static INNING_END_EMOTION_TYPE GetInningEndEmotionType(int homeScore, int awayScore, int inningScore, bool isHomeTeam, int inning)
		{
			int margin = isHomeTeam ? homeScore - awayScore : awayScore - homeScore;
			if (margin == 0) return INNING_END_EMOTION_TYPE.Tie;
			if (margin >= 4) return INNING_END_EMOTION_TYPE.BigLead;
			if (margin > 0) return inningScore > 0 ? INNING_END_EMOTION_TYPE.Lead : INNING_END_EMOTION_TYPE.BigLead;
			if (margin <= -4) return INNING_END_EMOTION_TYPE.BigBehind;
			return INNING_END_EMOTION_TYPE.Behind;
		}

		/// <summary>Motion type/index for the emotion (0 type = no motion): pleased, calm or frustrated.</summary>
		public static void GetPSOMotionType(INNING_END_EMOTION_TYPE emotion, int homeScore, int awayScore, bool isHomeTeam, out int motionType, out int motionIndex)
		{
			switch (emotion)
			{
				case INNING_END_EMOTION_TYPE.BigLead:	motionType = 1; motionIndex = Random.Range(1, 3); break;
				case INNING_END_EMOTION_TYPE.Lead:		motionType = 1; motionIndex = 1; break;
				case INNING_END_EMOTION_TYPE.Behind:	motionType = 2; motionIndex = 1; break;
				case INNING_END_EMOTION_TYPE.BigBehind:	motionType = 2; motionIndex = Random.Range(1, 3); break;
				default:								motionType = 0; motionIndex = 0; break;
			}
		}
	}
}
