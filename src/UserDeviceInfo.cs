/// <summary>
/// Login and settings flags for this device, held as ints rather than bools.
/// </summary>
public class UserDeviceInfo {
		public int			AutoLogin;						// 자동 로그인 할건지
		public int 			AccountType;
		public string 		id = string.Empty;				// 아디
		public string 		pw_hash = string.Empty;			// 패스워드 해시

		public int			Terms;							// 이용약관동의 0:거부, 1:승인
        public int LanguageType;                    // 언어 설정
	}	
