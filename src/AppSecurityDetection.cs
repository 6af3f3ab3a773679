using UnityEngine;

public class AppSecurityDetection {

	/// <summary>
	/// Maps a detection code to its SystemDefine flag. Unknown codes return false, and only code 4
	/// also shows a message before returning.
	/// </summary>
	public static bool CheckState(int errorCode) {		
		switch (errorCode) {
		case 0: // 서버 (복호화 에러)
			return SystemDefine.nmSecurityDetection_ServerSide;
		case 1:
			return SystemDefine.nmSecurityDetection_NotFoundNMCert;
		case 2: // 핵툴 설치 여부 (해킹)
			return SystemDefine.nmSecurityDetection_Hacktool;
		case 3: // 스피드핵 사용 (해킹)
			return SystemDefine.nmSecurityDetection_SpeedHack;
		case 4: // VM(에뮬레이터) 설치 여부
			MessageUI.Active("VM탐지", -1, true, false, null, true);             
			return SystemDefine.nmSecurityDetection_VM;
		case 5: // 로컬 메모리 침입,변조 여부 (해킹)
			return SystemDefine.nmSecurityDetection_Memory;
		case 6: // 클라이언트 서버 처리 시간이 비정상적으로 길때
			return SystemDefine.nmSecurityDetection_ClientSide;
		default:
			return false;
		}
	}
}
