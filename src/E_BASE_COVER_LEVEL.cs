public enum E_BASE_COVER_LEVEL : int
{
	NONE = 0,
	WALK_TO_NEAR,						// 1루에 천천히 돌아서 ~ 1루 짧은 거리
	HARD_TO_NEAR,						// 1루에 달려서 ~ 1루 짧은 거리
	HARD_TO_BASE,						// 1루에 달려서 ~ 1루 호출뒤에 멈춤
}
