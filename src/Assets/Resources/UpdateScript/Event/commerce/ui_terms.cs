/*
 * Runs the terms-agreement screen shown before login or sign-up. Init picks the Japanese or Korean
 * panel from DataManager's LanguageType and fills its Text fields from the static strings.
 * ButtonTermsCheck requires every toggle on that panel to be on. On acceptance it sets the
 * device's Terms flag to 1 and, depending on DeviceChecker.Instance.stateTerm, opens the join
 * panel, opens the additional-join panel, or sends an agreement request whose callback is
 * ResultAgreeClause. DrawTermsAll and CloseTermsAll open and close the full-text panels, and
 * CloseTerms goes back to the login panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ui_terms : MonoBehaviour {

	/// <summary>
	/// Login panel; it is hidden after stateTerm 1 or a successful agreement reply, and shown again
	/// by CloseTerms.
	/// </summary>
	public GameObject UiSwitchLogin;
    /// <summary>
    /// Sign-up panel opened for stateTerm 0; it is sent InitializeValidateInfo, and Unity's
    /// SendMessage logs an error if nothing on it has that method.
    /// </summary>
    public GameObject UISwitchJoin;
    public GameObject UiSwitchAddJoin;
    public GameObject UISwitchTermsKR;
    /// <summary>
    /// All of these must be on for KR players to pass ButtonTermsCheck; an empty array counts as
    /// full agreement.
    /// </summary>
    public Toggle[] _ToggleKR;
    /// <summary>
    /// Full-text panel for non-JP languages; DrawTermsAll expects a child named TermsPanel carrying
    /// ui_terms_all.
    /// </summary>
    public GameObject UISwitchTermsAll_Kr;
    public GameObject UISwitchTermsJP;
    /// <summary>
    /// All of these must be on for JP players; an empty array counts as full agreement.
    /// </summary>
    public Toggle[] _ToggleJP;
    public GameObject UISwitchTermsAll_JP;
    public Text TermsTextKr1;
    public Text TermsTextKr2;
    public Text TermsTextJp1;

    /// <summary>
    /// Static, so every instance shares it; Init copies it into TermsTextKr1 only when the language
    /// is KR.
    /// </summary>
    static string termsKr1 = "제1조 (목적)\r\n"
     + "\n"
     + "이 약관은 주식회사 velnotra(이하 “회사”라 함)이 운영하는 3D소셜커머스 게임(이하 “소사이어티”라 함)를 통하여 제공하는 전자상거래 서비스(이하 “서비스”라 함), 게임 운영(이하 “게임”이라 함)과 관련하여 “회사”와 “회원”(제 2조에 정함)의 권리와 의무, 책임사항 및 “회원”의 “서비스” 이용절차에 관한 관련 사항을 규정함을 목적으로 합니다. 이 약관은 향후 서비스 예정인 PC 통신, 스마트폰(안드로이드폰, 아이폰 등) 앱 등을 이용하는 전자상거래, 게임 운영에 대해서도 그 성질에 반하지 않는 한 준용됩니다.\r\n" + "\n" + "\r\n"
     + "제2조 (용어의 정의)\r\n" + "\n" + "이 약관에서 사용하는 용어의 정의는 다음과 같습니다.\r\n"
        + "① “회사”가 운영하는 서비스는 (2015년 8월 현재) 아래와 같습니다.\r\n"
      + "- 3D소셜커머스 게임 플랫폼 “소사이어티”" + "\r\n"
      + "- 추후 “회사”에서 공지하고 제공하는 기타 웹사이트" + "\r\n"
      + "② 회원 : “회사”에 개인정보를 제공하여 회원 등록을 한 자로서 이 약관에 따라 “회사”와 “서비스”, “게임” 이용 계약을 체결하고 아이디 혹은 개인 식별자를 부여 받은 자를 말합니다." + "\r\n"
      + "③ 아이디(ID) : “회원”의 식별과 “서비스”, “게임” 이용을 위하여 “회원”이 선정하고 “회사”가 승인한 문자와 숫자를 말합니다." + "\r\n"
      + "④ 비밀번호(Password) : “회원”의 동일성 확인과 “회원”의 권익 및 비밀보호를 위하여 “회원” 스스로가 설정하여 “회사”에 등록한 영문과 숫자의 조합을 말합니다." + "\r\n"
      + "⑤ 소사이어티 마일리지 : “서비스”를 이용할 때 현금처럼 사용하여 등재된 물품을 구매, 교환할 수 있는 “회사” 전용의 사이버 화폐를 말합니다." + "\r\n"
      + "⑥ 할인쿠폰 : “티켓” 또는 “상품 등”을 구매할 때 증권 상 표기된 액면가액만큼 할인 받을 수 있는 디지털" + "\r\n"
      + "증권을 말합니다." + "\r\n"
      + "⑦ 게시물 : “회원”이 “서비스”, “게임”을 이용함에 있어 “모바일 어플리케이션 혹은 사이트”에 게시한 부호, 문자, 음성 형태의 글, 사진, 동영상 및 각종 파일과 링크 등을 의미합니다." + "\r\n"
      + "⑧ 명칭 : “서비스”, “게임”에서 사용하는 닉네임, 캐릭터명 등 “회원”이 설정하는 모든 명칭을 말합니다." + "\r\n"
      + "⑨ 계정정보 : “회원”이 “서비스”, “게임”을 이용하기 위해 “회원”이 설정한 아이디와 비밀번호 또는 “회사”가 임의로 부여한 정보 등을 의미합니다. 또한 비밀번호에 대한 정보는 암호화되어 보관되기에 회사가 임의로 확인할 수 없습니다." + "\r\n"
      + "⑩ 운영진(또는 GM) : “회원”의 원활한 “서비스”, “게임” 이용을 위하여 도움을 드리는 역할을 수행하는 “회사”의 관계자 또는 “회사”에서 그 권한을 부여한 자를 말합니다. 또한 운영자는 사용자의 개인정보 및 아이디, 비밀번호 등을 일절 문의하지 않습니다. 이로 인해 발생된 문제는 회원에게 있습니다." + "\r\n"
      + "⑪ 게임정보 : “회원”이 “게임”를 이용하는 과정에서 획득한 아이템, 게임머니, 업적 등 게임 플레이와 관련된 일부 또는 일체의 정보를 말합니다." + "\r\n"
      + "⑫ 비매너 및 비정상 행위 : “도용”, “현금거래”, “버그 및 시스템악용”, “불법프로그램” 사용, “사칭”, “사기”, “어뷰징”, “도배”, “게임진행 방해”, “사생활 침해”, “서비스”, “게임” 의 운영, 이용 및 진행 방해, 다른 회원에게 피해 및 혐오감을 주는 행위, 사회 통념상 받아들이기 어려운 행위 기타 건전하지 못한 것으로 볼 수 있는 일체의 행위를 말합니다." + "\r\n"
      + "⑬ 도용 : 타인의 동의 없이 타인의 게임정보(게임 내 재화, 캐릭터 등) 에 피해를 입히는 행위, 타인의 결제 정보로 사전 동의 없이 결제를 하는 행위 등 타인의 계정을 무단으로 이용하는 모든 행위를 말합니다." + "\r\n"
      + "⑭ 현금거래 : “게임정보”를 현금 또는 현물 등으로 거래, 거래시도 또는 거래를 알선하는 행위를 말합니다." + "\r\n"
      + "⑮ 버그 및 시스템 악용 : “서비스”, “게임”의 취약점(버그, 시스템 오류 등)을 고의적으로 이용하는 행위를 말합니다." + "\r\n"
      + "⑯ 불법 프로그램 : “서비스”, “게임”의 정상적인 운영 방해, 저작권 침해 또는 관련 데이터를 변경, 훼손, 위조를 목적으로 제작된 프로그램, 기기 및 장치 등을 말합니다." + "\r\n"
      + "⑰ 사기 : 거짓된 정보로 제3자를 현혹하거나 속이는 행위 또는 이로 인해 피해를 주는 행위를 말합니다." + "\r\n"
      + "⑱ 어뷰징 : 기획적으로 의도하지 않은 방식을 통해 게임을 반복적, 주기적 또는 비주기적으로 이용함으로써 특정 게임 정보(아이템, 게임머니, 업적 등)를 대량 획득하거나 해당 행위에 도움을 주는 행위를 말합니다." + "\r\n"
      + "⑲ 게임진행 방해 : 제3자에게 피해를 입히기 위하여 정상적인 “서비스” 이용에 대한 간섭 또는 훼방하는 행위를 말합니다." + "\r\n"
      + "⑳ 사생활 침해 : 제3자의 개인정보를 노출하거나 악용하는 행위를 말합니다." + "\r\n"
      + "- 이용정지 : 해당일 동안 “서비스”, 게임”이 정지되는 것을 말합니다" + "\r\n"
      + "- 비정상적인 결제 : 제3자의 신용카드, 휴대폰, ARS 등 결제수단을 무단으로 도용하여 “서비스”, “게임”을 통한 현물 상품, 게임 내 유료아이템 구매 등을 위한 요금 결제행위를 회사가 인정하지 않는 방법으로 결제 또는 취소하는 모든 행위를 말합니다. 또한, 해당 행위는 민형사상 처벌 대상이 될 수 있습니다." + "\r\n"
      + "- 비정상적인 회원 가입 : “서비스”, “게임”으로 발생하는 이득 등을 부당하게 취하기 위해 고의적인 목적을 가지고 회사가 인정하지 않는 방법으로 가입하는 행위를 말합니다." + "\r\n"
      + "\n" + "[중략 : 이용약관 전문 보기]";

    /// <summary>
    /// Copied into TermsTextKr2 by Init for KR players, next to termsKr1.
    /// </summary>
    static string termsKr2 = "- 주식회사 velnotra(이하 “소사이어티”)는 회원님의 개인정보를 안전하게 보호하기 위하여 최선의 노력을 다하고 있으며, 개인정보보호관련 법규 및 정부기관의 가이드라인을 준수하고 있습니다.\r\n"
     + "- '소사이어티'는 개인정보 취급방침을 통하여 회원님의 개인정보가 어떻게 이용되고 있고, 이용 시 어떠한 보호조치가 취해지고 있는지 알려드립니다.\r\n"
     + "- 개인정보 취급방침은 법령의 변경이나, 보다 나은 서비스의 제공을 위하여 내용이 변경될 수 있습니다. 이 경우 '소사이어티'는 어플리케이션의 공지사항 또는 이메일을 통해서 공지하고 있습니다. 개인정보 취급방침은 어플리케이션 화면의 맨 아래에 굵은 글씨로 표시되어 있습니다.\r\n\r\n개인정보 취급방침과 이용 약관의 개인정보 관련한 내용의 경우 이용약관이 우선 순위를 갖습니다.\r\n\r\n1. 개인정보의 수집 및 이용 목적\r\n"
     + "소사이어티 서비스는 상품구매와 개인별 혜택 제공 및 이벤트 참여를 제외한 모든 서비스를 가입하지 않고 이용할 수 있습니다. \r\n\r\n가. 소사이어티는 회원가입 시 서비스 제공과 편리하고 유익한 맞춤 정보를 제공하기 위해 필요한 최소한의 정보를 필수 사항으로 수집하고 있습니다.\r\n나. 소사이어티는 회원님의 소중한 인권을 침해할 우려가 있는 민감한 정보(인종, 사상 및 신조, 정치적 성향 이나 범죄기록, 의료정보 등)는 어떠한 경우에도 수집하지 않으며, 만약 불가피하게 수집하는 경우에는 반드시 회원님에게 사전 동의를 구하겠습니다. \r\n다. 회사는 회원님들의 개인정보를 다음과 같이 수집합니다.\r\n"
      + "1) 회원 가입 시\r\n"
      + "- 이름, 아이디\r\n"
      + "2) 상품 구매 시\r\n"
      + "- 결제 및 배송을 위한 신용카드 정보, 은행계좌 정보, 결제기록, 우편번호, 주소, 전화번호 등의 정보\r\n"
      + "3) 기타\r\n"
      + "- 고객 편의 및 개성 연출을 위한 정보 : 사진, 주소(선택사항)\r\n"
      + "- 서비스 이용과정에서 자동 수집 정보 : IP Address, 쿠키, 방문 일시, 서비스 이용 기록, 불량 이용 기록, 기기정보\r\n\r\n"
      + "4) 파트너\r\n"
      + "- 담당자명, 담당자 연락처, 담당자 E-MAIL\r\n"
      + "라. 수집한 개인정보는 다음과 같은 목적으로 사용됩니다.\r\n"
      + "- 개인 식별 : ID, 비밀번호\r\n"
      + "- 본인 인증 : 이름, 외국인등록번호, CI/DI, 핸드폰번호, 이통사 정보, 생년월일, 성별\r\n"
      + "- 서비스 구매 및 요금 결제, 환불, 관련 법령에 의한 기록 보존 : 신용카드 정보, 은행계좌 정보, 결제기록 등의 정보, 이름, 주소 등 거래주체 식별 정보\r\n"
      + "- 서비스 제공을 위한 연락 및 안내, 배송, 이벤트 및 신규서비스 안내, 마케팅, 민원 처리 : 이름, ID, E-MAIL, 핸드폰번호, 주소, 생년월일, 성별\r\n"
      + "- 파트너 관리, 만족도 조사, 주요 사항의 고지 및 입점 문의 결과 안내 : 파트너의 담당자 연락처, 담당자 E-MAIL\r\n"
      + "- 신용카드 번호 : 상품 구매 시 결제 수행\r\n"
      + "마. 소사이어티는 회원가입, 요금결제, 상품문의 게시판, 고객 상담 등을 통하여 개인정보를 수집합니다.\r\n\n"
     + "\n[중략 : 이용약관 전문 보기]";

    /// <summary>
    /// Copied into TermsTextJp1 by Init for JP players.
    /// </summary>
    static string termsJp1 = "第1条　モバイルゲーム利用規約について \r\n1.モバイルゲーム利用規約（以下「本規約）といいます）は、株式会社(   )（以下「当社」といいます）が運営・提供する、スマートフォン・タブレットPC・その他モバイル端末向けのモバイルゲーム（以下、「本サービス」といいます）を本サービスの利用者（以下、「会員」といいます）が利用する際の一切の行為に適用されます。 \r\n\r\n2. 会員は本規約に基づき本サービスを利用するものとします。\r\n第2条　本規約の確認と同意 \r\n　　会員は本サービスに会員登録することで本サービスを利用できるようになり、会員登録をした時点で、本規約のすべての内容を理解し、同意したものとみなされます。  \r\n　　会員が本規約に同意しない場合は、本サービスを利用することができません。直ちに本サービスの利用及びダウンロード・インストールを停止し、スマートフォン・タブレットPC・その他モバイル端末にダウンロード済みの本サービスのアプリケーションは削除してください。 \r\n　　会員が利用可能なサービスの追加及びその他の変更については、当社が任意に設定することができるものとし、会員はこれに同意するものとします。 \r\n　　また当社が他社や外部サイトと提携して提供・運営するサービスについては、会員は本規約以外に提携先の利用規約を遵守するものとします。\r\n　　会員が未成年の場合は、上記の規定以外に、保護者（法定代理人もしくは監督責任者）が本規約を確認し、本規約および後から追加・変更された条項を理解し、同意した場合のみ、本サービスの利用もしくは利用継続ができるものとします。未成年が本サービスを利用した時点で、保護者の同意を得たものとみなします。未成年の以下の行為が認められた場合、該当未成年は法律行為（サービスポイントの購入、　　サービスポイントの消費を含め）を取り消すことができません。 \r\n　　（1）保護者の同意がないにも関わらず、同意があると偽って本サービスを利用 \r\n（2）年齢を偽って本サービスを利用 \r\n　　（3）その他、当社に該当未成年が行為能力者であることを信じさせるための詐術を使用\r\n第3条　本規約の追加・変更 \r\n　　当社は必要に応じて、会員の承諾を得ることなく、本規約を追加・変更できるものとします。本規約に対して追加・変更を行う場合、本サービスで掲載を行い、会員が閲覧可能となった時点で追加・変更内容を有効とします。\r\n第4条　会員の責任と義務 \r\n　　本サービス及び本サービスを利用するにあたり、会員は以下の項目について責任と義務を負うものとします。 \r\n　　1.本サービスにはインターネットを介したオンラインサービスコンテンツが含まれます。本サービスを利用するにあたり必要なスマートフォン・タブレットPC・その他モバイル端末、通信機器、ソフト、通信手段および電力などは会員の責任において準備し、電気通信回線の通信料金等(インターネット接続料金を含む)は会員が自己負担するものとします。 \r\n　　2.会員は本サービスの会員登録に際して登録する個人情報の正確性に対して責任を持ち、登録情報に変更があった場合は速やかにオンラインで変更手続きを行うものとします。また、登録情報が不正確または虚偽であるために会員に損害が発生しても、当社は一切の責任を負いません。 \r\n　　3.会員は本規約を遵守する以外に、本サービスの利用にあたって運営ポリシーに記載のルールとマナーを守るものとします。 \r\n　　4.会員は本サービスに会員登録をすることで本サービスの利用が可能ですが、会員アカウントは登録者本人のみご利用いただけます。会員は会員アカウントを第三者に譲渡・貸与したり、第三者に使用を許可することはできません。 \r\n　　5.会員は本サービスのアカウント、パスワードおよびその他の会員情報の管理義務があり、そのアカウントを用いた本サービス・本サービス内でのあらゆる行動、行為に責任を負うものとします。 \r\n　　6.会員は、他者によるアカウントまたはパスワードの盗用、および本サービスの安全かつ適切な利用を脅かす行為・状況を発見した場合、速やかに当社に通知するものとします。但し、会員の過失によりアカウント、パスワードが漏えいした場合、当社は一切の責任を負いません。 \r\n　　7.会員は著作権、商標等の知的財産権、プライバシー権、肖像権、パブリシティ権に関する法令を理解し、尊重するものとします。\r\n";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sets up the screen for the current language by showing one terms panel and hiding the other.
	/// </summary>
	public void Init()
	{
        if (DataManager.Instance.LanguageType == LanguageCode.JP)
        {
            UISwitchTermsKR.SetActive(false);
            UISwitchTermsJP.SetActive(true);
            TermsTextJp1.text = termsJp1;
        }
        else if (DataManager.Instance.LanguageType == LanguageCode.KR)
        {
            UISwitchTermsKR.SetActive(true);
            UISwitchTermsJP.SetActive(false);
            TermsTextKr1.text = termsKr1;
            TermsTextKr2.text = termsKr2;
        }
        else
        {
            // Other languages have no panel here, so acceptance runs at once: neither toggle loop
            // applies, term stays true, and the stateTerm step follows directly.
            ButtonTermsCheck();
        }
	}

	/// <summary>
	/// Handler for the agree button, also called directly by Init. It checks the toggles for the
	/// current language and then either advances or warns.
	/// </summary>
	public void ButtonTermsCheck()
	{
		// Starts true and can only fall to false; the loops do not stop at the first unticked
		// toggle.
		bool term = true;
        if (DataManager.Instance.LanguageType == LanguageCode.JP)
        {
            for (int i = 0; i < _ToggleJP.Length; i++)
            {
                if (!_ToggleJP[i].isOn)
                {
                    term = false;
                }
            }
        }
        else if (DataManager.Instance.LanguageType == LanguageCode.KR)
        {
            for (int i = 0; i < _ToggleKR.Length; i++)
            {
                if (!_ToggleKR[i].isOn)
                {
                    term = false;
                }
            }
        }

        if (term == true)
        {
            CtrlFx.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);

            // stateTerm decides what follows acceptance; a value other than 0, 1 or 2 plays the
            // sound but changes nothing else and leaves this screen open.
            switch (DeviceChecker.Instance.stateTerm)
            {
                case 0:
                    // Each branch sets the Terms flag before moving on; in case 2 it is set before
                    // any reply is handled.
                    DeviceChecker.Instance.UseDevice.Terms = 1;
                    UISwitchJoin.SetActive(true);
                    UISwitchJoin.SendMessage("InitializeValidateInfo");
                    // Hidden only after the join panel is active and has received its message.
                    gameObject.SetActive(false);
                    break;
                case 1:
                    DeviceChecker.Instance.UseDevice.Terms = 1;
                    UiSwitchLogin.SetActive(false);
                    UiSwitchAddJoin.SetActive(true);
                    gameObject.SetActive(false);
                    break;
                case 2:
                    DeviceChecker.Instance.UseDevice.Terms = 1;
                    // The agreement is passed as the string "1". This screen stays open until
                    // ResultAgreeClause finds a Return entry.
                    int agree = 1;
                    dt.RequestServer(new dt_Agree_Clause(DataManager.Instance.user_idx, agree.ToString()),
                                     new System.Action<Dictionary<string, object>>(ResultAgreeClause));
                    break;
            }
        }
        else
        {
            CtrlFx.Instance.PlaySound(FxSoundType.Farm_fx_Warningbox);
			// Outside the editor the player gets a warning box for the message key; in the editor
			// only a console print appears.
			if (!Application.isEditor)
			{
            DataManager.Instance.SystemMessageBox_Warning("200000165");
			}
			else
			{
			print("약관에 동의해 주삼~");
			}
        }
	}

    /// <summary>
    /// Callback given to dt.RequestServer in case 2. It expects an Agree_Clause dictionary. A
    /// Return key counts as success whatever its value, and an Error key shows that error. Any
    /// other shape is only logged and leaves the screen open.
    /// </summary>
    void ResultAgreeClause(Dictionary<string, object> jsonIn)
    {
        if (jsonIn.ContainsKey("Agree_Clause"))
        {
            // The cast throws if the entry is not a Dictionary<string, object>.
            var agreeClause = (Dictionary<string, object>)jsonIn["Agree_Clause"];

            if (agreeClause.ContainsKey("Return"))
            {
                UiSwitchLogin.SetActive(false);
                // User info is requested only on success, after the login panel is hidden and
                // before this screen closes.
                DeviceChecker.Instance.RequestGetUserInfo();
                gameObject.SetActive(false);
            }
            else if (agreeClause.ContainsKey("Error"))
            {
                string errStr = agreeClause["Error"].ToString();
                // The console gets the text looked up for the key, while the warning box is given
                // the raw key.
                Debug.Log(DataManager.Instance.GetLangString(errStr));
                DataManager.Instance.SystemMessageBox_Warning(errStr);
            }
            else
            {
                Debug.Log("ResultAgreeClause - Return and Error is none");
            }
        }
        else
        {
            Debug.Log("ResultAgreeClause - Agree_Clause is none");
        }
    }
    /// <summary>
    /// Leaves the terms screen without agreeing and returns to the login panel.
    /// </summary>
    public void CloseTerms()
    {
        CtrlFx.Instance.PlaySound(FxSoundType.fx_Button);
        gameObject.SetActive(false);
        UiSwitchLogin.SetActive(true);
    }
    /// <summary>
    /// JP opens the Japanese full text; every other language, including ones Init does not handle,
    /// opens the Korean one. If the TermsPanel child is missing, Find returns null and the chained
    /// call throws.
    /// </summary>
    public void DrawTermsAll()
    {
        if (DataManager.Instance.LanguageType == LanguageCode.JP)
        {
            UISwitchTermsAll_JP.SetActive(true);
            UISwitchTermsAll_JP.transform.FindChild("TermsPanel").gameObject.GetComponent<ui_terms_all>().Init();
        }
        else
        {
            UISwitchTermsAll_Kr.SetActive(true);
            UISwitchTermsAll_Kr.transform.FindChild("TermsPanel").gameObject.GetComponent<ui_terms_all>().Init();
        }
        CtrlFx.Instance.PlaySound(FxSoundType.Farm_fx_Openbox);
    }
    /// <summary>
    /// Closes both full-text panels whichever was opened; the null checks let a scene leave either
    /// one unassigned.
    /// </summary>
    public void CloseTermsAll()
    {
        CtrlFx.Instance.PlaySound(FxSoundType.fx_Button);
        if (UISwitchTermsAll_Kr != null)
            UISwitchTermsAll_Kr.SetActive(false);
        if (UISwitchTermsAll_JP != null)
            UISwitchTermsAll_JP.SetActive(false);
    }
}
