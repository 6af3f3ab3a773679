/// <summary>
/// None ends the situation when its timer runs out instead of on a specific motion.
/// </summary>
public enum E_END_SITUATION_TYPE
{
	None = 0,		//시간 셋팅을 끝으로 자동으로 끝나게
	TURN_BACK = 1,		//뒤돌아

	// 앞에 FB 라고 붙어있는건 공->타자(control이 false) 쪽으로 던지는 동작(타자방향)
	// 포수방향 던지는 동작으로는 무브 말고 아마 없을 거다. 아마도 전부 버리는 방법이 있다.
	FB_CATCH_INNING_END_1 = 2,		//공잡고 탈력, 순수하게 손들어서 수고 한방 
	FB_CATCH_INNING_END_2 = 3,		//공잡고 짖어버리는
	FB_CATCH_INNING_END_3 = 4,		//공잡고 16강
	D_JOY_1 = 5,		//일어나서 걸으면서 타자에게 공 던져주기.
	D_JOY_2 = 6,		//양손들어서 기쁨 
	D_JOY_3 = 7,		//3루강화 
	D_JOY_4 = 8,		//일어난 후 대기
	D_JOY_5 = 9,		//드래그로 끝.. 
	FB_THROW = 10,		//타자에게 공 던져주는것.
	FB_THROW2 = 11,		//타자에게 공 던져주는것22
	WALK = 12,		//그냥 걷기
	RUN = 13,		//그냥 뛰기
}
