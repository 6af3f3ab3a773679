namespace Net
{
	/// <summary>
	/// The outcome of a protocol call: the result byte the server answered with, and a client-side
	/// code for what the client itself found (a lock still held, a send that failed, data that did
	/// not add up).
	/// </summary>
	public class Result
	{
		/// <summary>Result codes the server answers with; InvalidData* are client-side codes.</summary>
		public enum Code
		{
			// Server codes fit the result byte as read, so they stay below 256.
			OK = 0,
			OK_POINT = 1,
			OK_RECOMMAND = 2,
			OK_RECOMMAND_POINT = 3,
			ALREADY_BELONG = 4,
			CANT_LIKESET_CHANGE = 5,
			CARD_NOT_BELONG = 6,
			EQUIP_BASIC_IS_NOT_TUNINGITEM = 7,
			EQUIP_BE_GRADE_CONDITION = 8,
			EQUIP_BE_STAT_CONDITION = 9,
			EQUIP_ITEM_IS_NOT_TUNINGITEM = 10,
			EQUIP_NOT_ENOUGH_EQUIP_INVENTORY = 11,
			EQUIP_NOT_SAME_ITEM = 12,
			EQUIP_SAME_BODY_PART = 13,
			EQUIP_TUNE_ITEM_IS_NOT_MATCH = 14,
			HIGHEST_STAFF_EXTENT = 15,
			INVALID_EQUIP_EXPUPGRADE = 16,
			INVALID_EQUIP_LEVEL = 17,
			LIMIT_CARD_COUNT = 18,
			LOGIN_EXPIRED_GAME_TOKEN = 19,
			LOGIN_NO_GAME_TOKEN = 20,
			NOT_ENOUGH_MONEY = 21,
			NOT_EVENT_ENCHANTABLE = 22,
			NOT_EXIST = 23,
			NOT_EXIST_SK_STAFF = 24,
			NOT_EXIST_STAFF = 25,
			NOT_OWN_STAFF = 26,
			OVERLAP_TEAMDECK = 27,
			POSITION_NONE = 28,
			S_ERROR_MAINTENANCE = 29,
			S_ERROR_MUSTUPDATE = 30,
			STAFF_BELONGING_COLLECTION = 40,
			STAFF_EXPUP_FAIL_INVALID_ITEM = 41,
			STAFF_EXPUP_FAIL_TRANSCEND = 42,
			STAFF_EXPUP_FAIL_USE_ACTIVE = 43,
			STAFF_EXPUP_FAIL_USE_LINEUP = 44,
			STAFF_EXPUP_FAIL_USE_LOCK = 45,
			STAFF_EXPUP_ITEM_LIMIT = 46,
			STAFF_EXPUP_MAX_EXP = 47,
			STAFF_EXPUP_MAX_SRCCARD = 48,
			STAFF_HAVE_NOT_ITEM_TYPE_T = 49,
			STAFF_HAVE_NOT_ITEM_TYPE_V = 50,
			STAFF_IN_TRAINING = 51,
			STAFF_IS_LINEUP = 52,
			STAFF_IS_LOCK = 53,
			STAFF_LINEUP_OPTIMIZE_FAIL_LINEUP_COUNT = 54,
			STAFF_LINEUP_OPTIMIZE_FAIL_ROSTER_NO = 55,
			STAFF_LINEUP_OPTIMIZE_FAIL_UNIQUE_CARD = 56,
			STAFF_LINEUP_OPTIMIZE_FAIL_ZERO_BEFORE_CARD = 57,
			STAFF_LOCKED = 58,
			STAFF_MATERIAL_COST_NOT_ZERO = 59,
			STAFF_MAX_ENCHANT_MATERIAL_COUNT = 60,
			STAFF_MAX_ENCHANT_VALUE = 61,
			STAFF_MAX_LIMIT_BREAK = 62,
			STAFF_NOT_ENOUGH_ENOUGH_ENCHANT_ITEM = 63,
			STAFF_NOT_ENOUGH_INVENTORY = 64,
			STAFF_NOT_ENOUGH_MONEY = 65,
			STAFF_NOT_ENOUGH_STORAGE = 66,
			STAFF_NOT_EXIST = 67,
			STAFF_NOT_INIT_TYPE = 68,
			STAFF_SUCCESS = 0,   // the staff upgrade answer's success: its reader takes the body on 0
			STAFF_SUCCESS_EVENT_VALUE = 70,
			STAFF_SWITCH_FAIL_LOCK = 71,
			STAFF_SWITCH_FAIL_OWNER = 72,
			STAFF_SWITCH_FAIL_SEASONING_STAFF = 73,
			STAFF_TRAINING_NOT_ENOUGH_TIME = 74,
			STAFF_TRAINING_SLOT_CLOSED = 75,
			STAFF_TRAINING_SLOT_EMPTY = 76,
			STAFF_TRAINING_SLOT_OPENED = 77,
			STAFF_TRAINING_STATE_ERROR = 78,
			STAFF_TRANSCENT_FAIL_COUNT = 79,
			STAFF_TRANSCENT_INCLUDE_LOCKED = 80,
			STAFF_TRANSCENT_MAX_STAT = 81,
			STAFF_TRANSCENT_NOT_ADDITION = 82,
			STAFF_TRANSCENT_NOT_ENOUGH_MONEY = 83,
			STAFF_TRANSCENT_NOT_ETERNAL = 84,
			STAFF_TRANSCENT_NOT_GET_SKILL = 85,
			STAFF_TRANSCENT_NOT_MATERIAL = 86,
			STAFF_TRANSCENT_NOT_SAME_TYPE = 87,
			STAFF_TRANSCENT_OVER_MATERIAL = 88,
			STAFF_TRANSCENT_OVER_TEAMDECK = 89,
			STAFF_TRANSCENT_USE_LINEUP = 90,
			STAFF_TRANSCENT_USE_LOCK = 91,
			STAFF_TRANSCENT_USE_PRIVILEGE = 92,
			STAFF_TRANSCENT_USE_TRANSCEND = 93,
			STAFF_USE_ANOTHER_TEAM = 94,
			STAFF_ZERO_RELEASE = 95,
			InvalidData101 = 101,
			InvalidData102 = 102,
		}

		public static readonly Result OK = new Result(0);
		public static readonly Result Failed = new Result(0, 1);
		public static readonly Result Locked = new Result(0, 2);

		public ushort server { get; private set; }
		public ushort client { get; private set; }

		public bool isServerOK { get { return server == 0; } }
		public bool isClientOK { get { return client == 0; } }
		public bool isOK { get { return isServerOK && isClientOK; } }

		/// <summary>The client code when the client found a fault, otherwise the server's.</summary>
		public int code { get { return client != 0 ? client : server; } }

		public Result(int server, ushort client = 0)
		{
			this.server = (ushort)server;
			this.client = client;
		}

		public Result(int server, Code client) : this(server, (ushort)client)
		{
		}

		public static explicit operator byte(Result result)
		{
			return (byte)result.server;
		}

		public override string ToString()
		{
			return string.Format("{0}:{1}", (byte)server, client);
		}
	}
}
