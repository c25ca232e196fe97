using UnityEngine;
using System.Collections;

/// <summary>
/// Moves one pros between fixed village points, building slots and random grid cells with iTween
/// value tweens, and picks the walk animation and facing for each move.
/// </summary>
public class ProsMovedCtrl : MonoBehaviour {

	public GameObject	ObjAni;
	public ProsAniCtrl	_ctrl;

	public float	fOneSellSpeed = 2.0f;

	bool			isAction = false;		// 액션 진행 상태
	bool			isComend = false;		// 예약 진행 상태

	// 프로스의 평상시 Random 움직임 ( CrazyPros() )
	bool			DontRandomMove = true;

	// 마을 진입 -> 프로스 시작 위치 (총 5곳) 와 진입 -> 기본 진입 위치로 이동 시.. 
	int				pros_index = 0;								// 프로스 인덱스				
	bool			isProsIdle = false;							// 프로스 상태

	// 건물로 이동 명령시.. 건물 슬롯 번호와 건물슬롯 진입하는 목표 위치

	// 건설 이동시
	int				build_slotNo = 0;								// 건물 슬롯 번호
	Vector3			vGoToDest = Vector3.zero;					// 건물 건설 진입 위치

	Vector3			v0 = Vector3.zero;		// 2차 베지어 혼합
	Vector3			v1 = Vector3.zero;		// 2차 베지어 혼합
	Vector3			v2 = Vector3.zero;		// 2차 베지어 혼합
	Vector3			v3 = Vector3.zero;		// 2차 베지어 혼합
	Vector3			v0_1 = Vector3.zero;	// 2차 베지어 혼합
	Vector3			v1_2 = Vector3.zero;	// 2차 베지어 혼합
	Vector3			v2_3 = Vector3.zero;	// 2차 베지어 혼합
	Vector3			v0_1v1_2 = Vector3.zero;	// 3차 베지어 혼합
	Vector3			v1_2v2_3 = Vector3.zero;	// 3차 베지어 혼합
	Vector3			v0_1v1_2v1_2v2_3 = Vector3.zero;	// 3차 베지어 혼합


	void Update () {

		// Random wandering starts only when both isAction and isComend are false; any scripted
		// move sets at least isAction and so suspends it.
		if( !DontRandomMove ){

			if( !isAction && !isComend ){

				int randomNo = 0;

				// The loop runs once, but i-- on a rejected draw repeats it, so it draws until the
				// index falls outside 12-16, 28-32, 44-48, 60-64 and 76-80. If _GridPos has no
				// other index, it never ends.
				for( int i = 0 ; i < 1 ; i++ ){
					randomNo = Random.Range( 0, GameManager.Instance()._ZoneCtrl.BlockZone[0]._GridPos.Length);

					if( ( randomNo >= 76 && randomNo <= 80 ) ||
					    ( randomNo >= 60 && randomNo <= 64 ) || 
					    ( randomNo >= 44 && randomNo <= 48 ) || 
					    ( randomNo >= 28 && randomNo <= 32 ) || 
					    ( randomNo >= 12 && randomNo <= 16 ) 	) {

						i--;
						continue;
					}
				}

				Vector3 vRamdomPos = GameManager.Instance()._ZoneCtrl.BlockZone[0]._GridPos[randomNo];
				MoveTo( vRamdomPos );
			}
		}
	}
	
	void Awake(){

		// 캐릭터의 오브젝트가 없을경우
		if( ObjAni == null){
			// 자식 오브젝트 받아오기
			ObjAni = transform.GetChild( 0 ).gameObject;
			
			// 자식 오브젝트에 제대로 된 오브젝트가 있었을 경우
			if( ObjAni != null){
				// 캐릭터 컨트롤러 컴포넌트를 받아오고
				_ctrl = ObjAni.GetComponent< ProsAniCtrl >();
				// 자식 오브젝트 활성화
				ObjAni.SetActive( true );
			}
		}
	}

	////////////////////////////////////////////////////
	// 몬스터 대기실 및 마을 진입
	////////////////////////////////////////////////////
	// 1. 입장 -> 프로스 시작 위치 (총 5곳)
	public void SetInitPosition( int _index ){

		// Each running ValueTo lives as an iTween component. It is removed first so its onupdate
		// and oncomplete callbacks cannot fight the new move.
		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}

		isProsIdle = false;					// 프로스 대기상태 ON = true, OFF = false
		pros_index = _index;				// Prossinasort에게 배정받은 인덱스 정보

		// Every entry path starts from this point off the left side, and SetMoveToOutPos returns
		// to it before the object is removed. Example: to slot 0 at (-7.68, 7.38) the distance is
		// about 6.47, so the walk takes 6.47 * 2.0 = about 12.9 s.
		gameObject.transform.position = new Vector3( -14f, 6f, 0f );			// 시작 위치
		Vector3 vMoveTo = Vector3.zero;
		
		// An _index outside 0..4 leaves vMoveTo at the origin.
		if( _index == 0 ){
			vMoveTo = new Vector3( -7.68f,	7.38f,	0f );
		}else if( _index == 1 ){
			vMoveTo = new Vector3( -8.47f,	7.15f,	0f );
		}else if( _index == 2 ){
			vMoveTo = new Vector3( -9.07f,	7.47f,	0f );
		}else if( _index == 3 ){
			vMoveTo = new Vector3( -9.12f,	7.17f,	0f );
		}else if( _index == 4 ){
			vMoveTo = new Vector3( -9.69f,	7.44f,	0f );
		}
		
		SetAni_work( transform.position,  vMoveTo );

		Hashtable	hash	= new Hashtable();
		
		//--돌아올 시간--//
		float	fUpdateTime 	= Vector3.Distance( transform.position, vMoveTo) * fOneSellSpeed;
		
		hash.Add( "from", 			transform.position );
		hash.Add( "to", 			vMoveTo );
		hash.Add( "easetype", 		iTween.EaseType.linear );
		hash.Add( "time", 			fUpdateTime );
		
		hash.Add( "onupdate",		"MovedUpdate");
		// iTween calls these by method name, so renaming MovedUpdate or SetMoveToInItPos breaks
		// the chain without a compile error.
		hash.Add( "oncomplete", 	"SetMoveToInItPos");
		
		iTween.ValueTo( gameObject, hash );
	}

	// 2. 프로스 시작 위치 (총 5곳) -> 마을 일반 진입
	public void SetMoveToInItPos(){

		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}

		Vector3 vMoveTo = Vector3.zero;

		if( pros_index == 0 ){
			vMoveTo = new Vector3( -6.46f,	5.06f,	0f );
		}else if( pros_index == 1 ){
			vMoveTo = new Vector3( -7.18f,	5.34f,	0f );
		}else if( pros_index == 2 ){
			vMoveTo = new Vector3( -7.28f,	4.72f,	0f );
		}else if( pros_index == 3 ){
			vMoveTo = new Vector3( -8.09f,	5.11f,	0f );
		}else if( pros_index == 4 ){
			vMoveTo = new Vector3( -8.14f,	4.53f,	0f );
		}

		MoveTo( vMoveTo );

		// Idle is set as soon as the walk is started, not on arrival, so a touch can act while the
		// pros is still walking.
		isProsIdle = true;					// 대기!!
	}

	////////////////////////////////////////////////////
	// 마을 진입 -> 밖으로 나가기

	// 1. 마을 진입 -> 시작 위치로 이동
	public void GoToOut(){
		
		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}

		isProsIdle = false;					// 프로스 대기상태 ON = true, OFF = false

		Vector3 vMoveTo = Vector3.zero;

		if( pros_index == 0 ){
			vMoveTo = new Vector3( -7.68f,	7.38f,	0f );
		}else if( pros_index == 1 ){
			vMoveTo = new Vector3( -8.47f,	7.15f,	0f );
		}else if( pros_index == 2 ){
			vMoveTo = new Vector3( -9.07f,	7.47f,	0f );
		}else if( pros_index == 3 ){
			vMoveTo = new Vector3( -9.12f,	7.17f,	0f );
		}else if( pros_index == 4 ){
			vMoveTo = new Vector3( -9.69f,	7.44f,	0f );
		}
		
		SetAni_work( transform.position,  vMoveTo );
		
		Hashtable	hash	= new Hashtable();
		
		//--돌아올 시간--//
		float	fUpdateTime 	= Vector3.Distance( transform.position, vMoveTo) * fOneSellSpeed;
		
		hash.Add( "from", 			transform.position );
		hash.Add( "to", 			vMoveTo );
		hash.Add( "easetype", 		iTween.EaseType.linear );
		hash.Add( "time", 			fUpdateTime );
		
		hash.Add( "onupdate",		"MovedUpdate");
		hash.Add( "oncomplete", 	"SetMoveToOutPos");
		
		iTween.ValueTo( gameObject, hash );
	}

	// 2. 시작 위치 -> 나가기
	public void SetMoveToOutPos(){
		
		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}

		isProsIdle = false;					// 프로스 대기상태 ON = true, OFF = false

		Vector3 vMoveTo = new Vector3( -14f, 6f, 0f);

		SetAni_work( transform.position,  vMoveTo );
		
		Hashtable	hash	= new Hashtable();
		
		//--돌아올 시간--//
		float	fUpdateTime 	= Vector3.Distance( transform.position, vMoveTo) * fOneSellSpeed;
		
		hash.Add( "from", 			transform.position );
		hash.Add( "to", 			vMoveTo );
		hash.Add( "easetype", 		iTween.EaseType.linear );
		hash.Add( "time", 			fUpdateTime );
		
		hash.Add( "onupdate",		"MovedUpdate");
		hash.Add( "oncomplete", 	"SetRemovePros");
		
		iTween.ValueTo( gameObject, hash );
	}

	// 3. 나가기 끝
	public void SetRemovePros(){
		// 씬 매니저에게 현재 프로스 이름으로 제거 명령 하게 하기
		SceneManager.Instance().RemovePros( gameObject.name );
	}


	public void ReSetIndex( int _index ){
		
		// A move is only issued when the slot actually changes; the same index is ignored.
		if( pros_index != _index ){

			pros_index = _index;
			SetMoveToInItPos();
		}

	}



	
	// 몬스터 대기실에서 하는 행위 ( 공격,, 몬스터  )
	public void SetProsActionTo_MonsterStart(){

		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}

		isProsIdle = false;					// 프로스 대기상태 ON = true, OFF = false


		Vector3 vMoveTo = Vector3.zero;
		
		if( pros_index == 0 ){
			vMoveTo = new Vector3( -7.68f,	7.38f,	0f );
		}else if( pros_index == 1 ){
			vMoveTo = new Vector3( -8.47f,	7.15f,	0f );
		}else if( pros_index == 2 ){
			vMoveTo = new Vector3( -9.07f,	7.47f,	0f );
		}else if( pros_index == 3 ){
			vMoveTo = new Vector3( -9.12f,	7.17f,	0f );
		}else if( pros_index == 4 ){
			vMoveTo = new Vector3( -9.69f,	7.44f,	0f );
		}
		
		SetAni_work( transform.position,  vMoveTo );

		Hashtable	hash	= new Hashtable();
		
		//--돌아올 시간--//
		float	fUpdateTime 	= Vector3.Distance( transform.position, vMoveTo) * fOneSellSpeed;
		
		hash.Add( "from", 			transform.position );
		hash.Add( "to", 			vMoveTo );
		hash.Add( "easetype", 		iTween.EaseType.linear );
		hash.Add( "time", 			fUpdateTime );
		
		// There is no oncomplete here, so isProsIdle stays false until SetProsActionTo_MonsterEnd
		// runs.
		hash.Add( "onupdate",		"MovedUpdate");
		
		iTween.ValueTo( gameObject, hash );
	}
	
	// 몬스터 대기실에서 마을로 들어가는 행위
	public void SetProsActionTo_MonsterEnd(){
		SetMoveToInItPos();
	}

	// 마을에 들어와있는 프로스들의 터치 행위
	public void OnTouchProsAction(){

		// 대기중일때만 행위 실행
		if( isProsIdle ){

			// 행위 멈추기!!
			isProsIdle = false;

			// The int overload excludes the upper bound, giving 0, 1 or 2.
			int actionNo = Random.Range(0, 3);

			if( actionNo == 0 ){
				_ctrl.SetAni( "common1" );
				
				Invoke( "AniIdle", 5f );
			}else if( actionNo == 1 ){
				_ctrl.SetAni( "idle2" );
				
				Invoke( "AniIdle", 5f );
			}else if( actionNo == 2 ){
				_ctrl.SetAni( "common5" );
				
				Invoke( "AniIdle", 5f );
			}
		}

	}

	void AniIdle(){

		isProsIdle = true;
		_ctrl.SetAni( "idle1" );

	}




	
	////////////////////////////////////////////////////
	// 마을에서 건설 애니메이션을 실행할때
	////////////////////////////////////////////////////

	// 버프 애니일경우.. ( 일행의 버프,, )(  프로스 100 동시 모이기 )
	public void SetArrangeBuild( int nBuild_SlotNo ){
		
		isAction = true;			// 액션 진행 상태
		isComend = true;			// 예약 진행 상태
	}

	
	// 버프가 아니지만 팀 프로스 이펙트 (깃발꽂기,, 총득 3개)
	public void SetArrangePos( Vector3 _vPos ){

		gameObject.transform.position = _vPos;
		_ctrl.SetAni( "idle1" );
		
		isAction = true;			// 액션 진행 상태
		isComend = true;			// 예약 진행 상태

	}

	public void SetArrangePos( ){
		
		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}
		
		// 건설 요정 배치 시작 위치
		gameObject.transform.position = new Vector3( 0.96f, 3.51f, 0f );
		// 건설 요정 배치 끝 위치
		Vector3 vMoveTo = new Vector3( 1.93f, 2.35f, 0f );
		
		SetAni_work( gameObject.transform.position,  vMoveTo );
		
		Hashtable	hash	= new Hashtable();
		
		hash.Add( "from", 			gameObject.transform.position );
		hash.Add( "to", 			vMoveTo );
		hash.Add( "easetype", 		iTween.EaseType.linear );
		hash.Add( "time", 			3f );
		
		hash.Add( "onupdate",		"MovedUpdate");
		hash.Add( "oncomplete", 	"CompleteActIdle");
		
		isAction = true;			// 액션 진행 상태
		isComend = true;			// 예약 진행 상태
		
		iTween.ValueTo( gameObject, hash );
	}



	public void ActIdle( ){
		
		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}
		

		// 어차피 출발은 폐쇄 공간에서 이뤄진다.
		int	randomNo = 0;
		
		// Same rejection loop as in Update, so the start cell is never in the five excluded
		// ranges.
		for( int i = 0 ; i < 1 ; i++ ){
			randomNo = Random.Range( 0, GameManager.Instance()._ZoneCtrl.BlockZone[0]._GridPos.Length);
			
			if( ( randomNo >= 76 && randomNo <= 80 ) ||
			    ( randomNo >= 60 && randomNo <= 64 ) || 
			    ( randomNo >= 44 && randomNo <= 48 ) || 
			    ( randomNo >= 28 && randomNo <= 32 ) || 
			    ( randomNo >= 12 && randomNo <= 16 ) 	) {
				
				i--;
				continue;
			}
		}
		
		gameObject.transform.position = GameManager.Instance()._ZoneCtrl.BlockZone[0]._GridPos[randomNo];

		int	randomDest = 0;

		// This also rejects the start index, so the destination always differs from the start
		// cell. With fewer than two usable cells this loop never ends.
		for( int i = 0 ; i < 1 ; i++ ){
			randomDest = Random.Range( 0, GameManager.Instance()._ZoneCtrl.BlockZone[0]._GridPos.Length);
			
			if( ( randomDest == randomNo ) ||
				( randomDest >= 76 && randomDest <= 80 ) ||
			    ( randomDest >= 60 && randomDest <= 64 ) || 
			    ( randomDest >= 44 && randomDest <= 48 ) || 
			    ( randomDest >= 28 && randomDest <= 32 ) || 
			    ( randomDest >= 12 && randomDest <= 16 ) 	) {

				i--;
				continue;
			}
		}
		
		Vector3 vRamdomPos = GameManager.Instance()._ZoneCtrl.BlockZone[0]._GridPos[randomDest];
		
		SetAni_work( transform.position,  vRamdomPos );
		

		float	fUpdateTime 	= Vector3.Distance( transform.position, vRamdomPos) * fOneSellSpeed;
		
		Hashtable	hash	= new Hashtable();
		
		hash.Add( "from", 			gameObject.transform.position );
		hash.Add( "to", 			vRamdomPos );
		hash.Add( "easetype", 		iTween.EaseType.linear );
		hash.Add( "time", 			fUpdateTime );

		hash.Add( "onupdate",		"MovedUpdate");
		hash.Add( "oncomplete", 	"CompleteActIdle");
		
		// isAction is not set here; CompleteActIdle clears both flags on arrival.
		isComend = true;
		
		iTween.ValueTo( gameObject, hash );
	}

	// ActIdle() 에서 목표 도착지점 도착시
	public void CompleteActIdle(){

		// Clearing both flags lets Update pick the next random move.
		isAction = false;			// 액션 진행 상태
		isComend = false;			// 예약 진행 상태

	}

	public void MovedUpdate( Vector3 _val ){
		gameObject.transform.position = _val;
	}


	////////////////////////////////////////////////////
	// 특정 위치로 이동 명령
	////////////////////////////////////////////////////
	public void MoveTo( Vector3 vDest, string aniMotion ){
		
		// Nothing happens while the character child is inactive, and the flags stay as they were.
		if( ObjAni.activeSelf != false ){

			iTween tween = gameObject.GetComponent<iTween>();
			if( tween != null ){
				GameObject.Destroy( tween );
			}

			SetAni_work( transform.position,  vDest );

			float	fUpdateTime 	= Vector3.Distance( transform.position, vDest) * fOneSellSpeed;
			
			Hashtable	hash	= new Hashtable();
			
			hash.Add( "from", 			transform.position );
			hash.Add( "to", 			vDest );
			hash.Add( "easetype", 		iTween.EaseType.linear );
			hash.Add( "time", 			fUpdateTime );

			hash.Add( "onupdate",		"MovedUpdate");
			// The completion callback is built from the motion name, so aniMotion must match an
			// existing SetAni_ method such as common1..common5, action1, idle1 or idle2.
			hash.Add( "oncomplete", 	"SetAni_" + aniMotion);
			
			iTween.ValueTo( gameObject, hash );
			
			// isAction is cleared only by a SetActionCancel timer that the completion method
			// starts. Until then Update starts no new random move.
			isAction = true;
		}
	}
	
	public void MoveTo( Vector3 vDest){
		
		if( ObjAni.activeSelf != false ){
			MoveTo( vDest, "idle1");
		}
	}


	
	public void SetAni_work( Vector3 vNow, Vector3 vNext ){
		
		// Moving down (smaller y) uses walk_f and the facing is mirrored compared with walk_b.
		// Equal y counts as moving up.
		if( vNow.y > vNext.y ){
			_ctrl.SetAni(  "walk_f" );

			if( vNow.x > vNext.x ){
				// 캐릭터 오른쪽으로 회전
				_ctrl.SetRotRight();
				
			}else{
				// 캐릭터 왼쪽으로 회전
				_ctrl.SetRotLeft();
			}
			
		}else{
			_ctrl.SetAni(  "walk_b" );

			if( vNow.x > vNext.x ){
				// 캐릭터 왼쪽으로 회전
				_ctrl.SetRotLeft();
			}else{
				// 캐릭터 오른쪽으로 회전
				_ctrl.SetRotRight();
			}
		}
	}
	////////////////////////////////////////////////////
	// 애니메이션 설정
	////////////////////////////////////////////////////

	public void SetAni_common1(){
		
		_ctrl.SetAni( "common1");
		_ctrl.SetEffect_Common( 0 );

		Invoke( "SetActionCancel", 5f);
	}
	
	public void SetAni_common2(){
		
		_ctrl.SetAni( "common2");
		_ctrl.SetEffect_Common( 1 );

		Invoke( "SetActionCancel", 3f);
	}
	
	public void SetAni_common3(){
		
		_ctrl.SetAni( "common3");
		_ctrl.SetEffect_Common( 2 );
		
		Invoke( "SetActionCancel", 5f);
	}
	
	public void SetAni_common4(){
		
		_ctrl.SetAni( "common4");
		_ctrl.SetEffect_Common( 3 );

		Invoke( "SetActionCancel", 5f);
	}
	
	public void SetAni_common5(){
		
		_ctrl.SetAni( "common5");
		_ctrl.SetEffect_Common( 4 );
		
		Invoke( "SetActionCancel", 5f);
	}

	public void SetAni_action1(){
		
		_ctrl.SetAni( "action1");

		Invoke( "SetActionCancel", 5f);
	}
	
	public void SetActionCancel(){
		
		isAction = false;
	}


	public void SetAni_idle1(){
		// The int overload gives a whole number of seconds from 1 to 14 before wandering may
		// resume.
		int cos_time = Random.Range( 1, 15);
		
		_ctrl.SetAni( "idle1");
		Invoke( "SetActionCancel", (float)cos_time);
	}
	
	public void SetAni_idle2(){
		
		_ctrl.SetAni( "idle2");
		Invoke( "SetActionCancel", 5f);
	}
	
	

	



	

	////////////////////////////////////////////////////
	// 마을에서 건설 요정이 가설 가능한 건물로 이동하기
	////////////////////////////////////////////////////
	
	// 건설 가능한 버튼을 2초간 누르면 실행
	// 2초 이후 ProsMovedCtrl.cs -> SetGoToBuild();
	
	
	public void GoToBuild( Vector3 _vDest, int _build_slotNo ){
		
		Debug.Log( "GoToBuild" );
		
		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}
		
		isAction = true;			// 액션 진행 상태
		isComend = true;			// 예약 진행 상태
		
		// These fields are read later by SetGoToBuild and GoToBuild_Finish, so they must be set
		// before the Invoke fires.
		vGoToDest = _vDest;
		build_slotNo = _build_slotNo;
		_ctrl.SetAni( "idle1" );
		// The 2 s delay is by method name through Invoke; the destination and slot are kept in
		// fields until then.
		Invoke( "SetGoToBuild", 2f);
	}
	
	public void SetGoToBuild( ){
		
		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}
		
		SetAni_work( transform.position,  vGoToDest );
		
		float	fUpdateTime 	= Vector3.Distance( transform.position, vGoToDest) * fOneSellSpeed;
		
		Hashtable	hash	= new Hashtable();
		
		hash.Add( "from", 			transform.position );
		hash.Add( "to", 			vGoToDest );
		hash.Add( "easetype", 		iTween.EaseType.linear );
		hash.Add( "time", 			fUpdateTime );
		
		hash.Add( "onupdate",		"MovedUpdate");
		hash.Add( "oncomplete", 	"GoToBuild_Finish");
		
		iTween.ValueTo( gameObject, hash );
	}
	
	public void GoToBuild_Finish(){

		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}

		_ctrl.SetAni( "idle1" );

		// 건설창 닫기
		ui_default.Instance.JehaiCancel( gameObject.name, build_slotNo );
	}
	
	// 마을에서 건설 요정이 건설 버튼 선택시 건축하는 건물 입구로 이동해 있다가 다시 출발 안으로~~
	// 3초 이후 ProsMovedCtrl.cs -> SetGoToBuild();
	public void SetArrangeToBuildPos( Vector3 _vDest, int _build_slotNo){
		
		Debug.Log( "SetArrangeToBuildPos" );
		
		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}
		
		vGoToDest = _vDest;
		build_slotNo = _build_slotNo;
		
		// 건설 요정 배치 시작 위치
		gameObject.transform.position = new Vector3( 0.96f, 3.51f, 0f );
		// 건설 요정 배치 끝 위치
		Vector3 vMoveTo = new Vector3( 1.93f, 2.35f, 0f );
		
		SetAni_work( gameObject.transform.position,  vMoveTo );
		
		Hashtable	hash	= new Hashtable();
		
		hash.Add( "from", 			gameObject.transform.position );
		hash.Add( "to", 			vMoveTo );
		hash.Add( "easetype", 		iTween.EaseType.linear );
		// This is a fixed 3 s regardless of distance. On completion the pros goes on to vGoToDest,
		// then GoToBuild_Finish reports build_slotNo.
		hash.Add( "time", 			3f );
		
		hash.Add( "onupdate",		"MovedUpdate");
		hash.Add( "oncomplete", 	"SetGoToBuild");
		
		isAction = true;			// 액션 진행 상태
		isComend = true;			// 예약 진행 상태
		
		iTween.ValueTo( gameObject, hash );
	}
	
	
	
	
	
	////////////////////////////////////////////////////
	// 마을에서 채굴 준비를 위한 프로스 퇴장 발동
	////////////////////////////////////////////////////
	
	public void GetOut(){
		
		isAction = true;			// 액션 진행 상태
		isComend = true;			// 예약 진행 상태

		CrazyPros();
		
	}
	
	
	////////////////////////////////////////////////////
	// 랜덤위치로 3차 베지어 곡선을 이용하여 이동
	////////////////////////////////////////////////////
	
	// 마을에서 채굴 준비를 위한 프로스 이동 명령 (마을 랜덤 위치를 이동하다가 없어지기)
	// ProsMovedCtrl.cs -> CrazyPros();					마을에서 채굴 준비를 위한 프로스 퇴장 발동
	// ProsMovedCtrl.cs -> MoveToBezier( Vector3, Vector3 , Vector3 );	3차 베지어
	// ProsMovedCtrl.cs -> BezierUpdateTime( float time );				베지어 업데이트로 포지션 수정
	// ProsMovedCtrl.cs -> BezierFinish();													베지어 끝 그리고 --> 제거
	
	public void MoveToBezier( Vector3 v1st, Vector3 v2nd, Vector3 v3rd ){
		
		// This uses a fixed 0.5 instead of fOneSellSpeed, and the straight distance to the end
		// point rather than the curve length. A curve bowed through far control points therefore
		// moves faster per second.
		float	fUpdateTime 	= Vector3.Distance( transform.position, v3rd) * 0.5f;
		
		v0 = gameObject.transform.position;
		v1 = v1st;
		v2 = v2nd;
		v3 = v3rd;
		
		Hashtable	hash	= new Hashtable();
		
		hash.Add( "from", 			0.0f );
		hash.Add( "to",	 			1.0f );
		hash.Add( "easetype", 		iTween.EaseType.linear );
		hash.Add( "time",	 		fUpdateTime );
		
		hash.Add( "onupdate",		"BezierUpdateTime");
		hash.Add( "oncomplete",		"BezierFinish");
		
		iTween.ValueTo( gameObject, hash );
		
		
		isAction = true;			// 액션 진행 상태
		isComend = true;			// 예약 진행 상태
	}
	
	/// <summary>
	/// De Casteljau evaluation of the cubic curve v0-v1-v2-v3: three lerps, then two, then one give
	/// the point at time t in 0..1.
	/// </summary>
	public void BezierUpdateTime( float time ) {
		v0_1 = Vector3.Lerp( v0, v1, time );
		v1_2 = Vector3.Lerp( v1, v2, time );
		v2_3 = Vector3.Lerp( v2, v3, time );
		
		v0_1v1_2 = Vector3.Lerp( v0_1, v1_2, time );
		v1_2v2_3 = Vector3.Lerp( v1_2, v2_3, time );
		
		v0_1v1_2v1_2v2_3 = Vector3.Lerp( v0_1v1_2, v1_2v2_3, time );
		
		// Must run before the position is set, so the facing is taken from last frame's position
		// toward the new point.
		SetAni_work( transform.position, v0_1v1_2v1_2v2_3 );
		
		gameObject.transform.position = v0_1v1_2v1_2v2_3;
	}
	
	/// <summary>
	/// The object is destroyed here, so nothing may be chained after a Bezier move.
	/// </summary>
	public void BezierFinish() {
		GameObject.Destroy( gameObject );
	}
	
	// 채굴 진입을 준비하는 프로스들의 랜덤 장소 3군데 방법.. ProsMovedCtrl.cs -> GetOut();
	public void CrazyPros(){
		
		iTween tween = gameObject.GetComponent<iTween>();
		if( tween != null ){
			GameObject.Destroy( tween );
		}
		
		Vector3[ ] vRamdomPos = new Vector3[3];
		int	randomNo = 0;
		
		// Only slots 0 and 1 get random cells; slot 2 is always one of the three fixed exit points
		// below.
		for( int i = 0 ; i < 2 ; i++ ){
			randomNo = Random.Range( 0, GameManager.Instance()._ZoneCtrl.BlockZone[0]._GridPos.Length);
			
			if( ( randomNo >= 76 && randomNo <= 80 ) ||
			    ( randomNo >= 60 && randomNo <= 64 ) || 
			    ( randomNo >= 44 && randomNo <= 48 ) || 
			    ( randomNo >= 28 && randomNo <= 32 ) || 
			    ( randomNo >= 12 && randomNo <= 16 ) 	) {
				
				i--;
				continue;
			}else{
				vRamdomPos [i] = GameManager.Instance()._ZoneCtrl.BlockZone[0]._GridPos[ randomNo ];
			}
		}
		
		// 채굴터로 가기 실행 좌표 중 하나를 끝 지점으로
		int RandomNo = Random.Range(0, 3);
		// Random.Range(0, 3) gives 0, 1 or 2, so the else branch covers 2.
		if( RandomNo == 0){
			vRamdomPos[ 2 ] = new Vector3( 8.51f, -2.86f, 0f);
		}else if( RandomNo == 1){
			vRamdomPos[ 2 ] = new Vector3( -5.09f, 4.59f, 0f);
		}else{
			vRamdomPos[ 2 ] = new Vector3( 5.36f, 4.05f, 0f);
		}
		
		MoveToBezier( vRamdomPos[0], vRamdomPos[1], vRamdomPos[2]);
	}
}
