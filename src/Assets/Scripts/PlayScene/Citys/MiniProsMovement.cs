/*
 * Moves a wandering character on a NavMesh and plays its directional animations. ProcessDelay
 * polls every 0.2 seconds. Each time, it picks a walk or idle clip from aniAction by the
 * character's type row and the quadrant of transform.forward. It then lets WalkingSequence start
 * the next walking or idling coroutine once the previous one has cleared isNext. Targets are
 * random transforms under the SectorGround object, skipping the first four. A click forwards
 * OnClickMe to the sibling Canvas.
 */
using UnityEngine;
using System.Collections;

public class MiniProsMovement : MonoBehaviour {
	/// <summary>
	/// Values index the rows of aniAction, so they must stay 0 to 6 in table order.
	/// </summary>
	public enum eType{
		Female_00 = 0,	Male_00 = 1,
		Mp_02 = 2,		Mp_04 = 3,
		Mp_06 = 4,		Mp_19 = 5,
		Mp_21 = 6
	};
	/// <summary>
	/// Columns of aniAction; L/R and U/D follow the sign of forward.x and forward.z.
	/// </summary>
	enum eAction{
		Idle_LU = 0,	Idle_RU = 1,	Idle_LD = 2,	Idle_RD = 3,
		Walk_LU = 4,	Walk_RU = 5,	Walk_LD = 6,	Walk_RD = 7
	};
	
	NavMeshAgent agent;
	Animator anim;
	
	Transform balloon;
	
	Transform[] transformPost;

	int wSeq;
	bool isNext;
	
	string[,] aniAction;
	
	public eType prosType;
	
	void Awake(){
		agent = gameObject.GetComponent<NavMeshAgent>();
		anim = transform.parent.GetComponentInChildren<Animator>();
		balloon = transform.parent.FindChild("Canvas");
		// GetComponentsInChildren includes SectorGround's own transform at index 0. Random.Range
		// with int arguments excludes its upper bound, so spawn and walk targets use indices 4 to
		// Length - 1, which needs at least five transforms.
		transformPost = GameObject.Find("SectorGround").GetComponentsInChildren<Transform>();
		
		agent.transform.position = transformPost[Random.Range(4,transformPost.Length)].position;
		// Gives 0 or 1, so the character begins with either walking or idling.
		wSeq = Random.Range(0,2);
		isNext = false;
		
		transform.forward = new Vector3(Random.Range(-1.0f,1.0f),
		                                        transform.forward.y,
		                                        Random.Range(-1.0f,1.0f));
		
		aniAction = new string[7,8]{
			{"MiniPros_Idle_B_L","MiniPros_Idle_B_R","MiniPros_Idle_F_L","MiniPros_Idle_F_R",
			 "MiniPros_Walk_B_L","MiniPros_Walk_B_R","MiniPros_Walk_F_L","MiniPros_Walk_F_R"},
			{"Mini_M_Idle_B_L","Mini_M_Idle_B_R","Mini_M_Idle_F_L","Mini_M_Idle_F_R",
			 "Mini_M_Walk_B_L","Mini_M_Walk_B_L","Mini_M_Walk_B_L","Mini_M_Walk_B_L"},
			{"Mp_02_Idle_L","Mp_02_Idle_R","Mp_02_Idle_L","Mp_02_Idle_R",
			 "Mp_02_Walk_B_L","Mp_02_Walk_B_R","Mp_02_Walk_F_L","Mp_02_Walk_F_R"},
			{"Mp_04_Idle_L","Mp_04_Idle_R","Mp_04_Idle_L","Mp_04_Idle_R",
			 "Mp_04_Walk_B_L","Mp_04_Walk_B_R","Mp_04_Walk_F_L","Mp_04_Walk_F_R"},
			{"Mp_06_Idle_L","Mp_06_Idle_R","Mp_06_Idle_L","Mp_06_Idle_R",
			 "Mp_06_Walk_B_L","Mp_06_Walk_B_R","Mp_06_Walk_F_L","Mp_06_Walk_F_R"},
			{"Mp_19_Idle_L","Mp_19_Idle_R","Mp_19_Idle_L","Mp_19_Idle_R",
			 "Mp_19_Walk_B_L","Mp_19_Walk_B_R","Mp_19_Walk_F_L","Mp_19_Walk_F_R"},
			{"Mp_21_Idle_L","Mp_21_Idle_R","Mp_21_Idle_L","Mp_21_Idle_R",
			 "Mp_21_Walk_B_L","Mp_21_Walk_B_R","Mp_21_Walk_F_L","Mp_21_Walk_F_R"}
		};
	}
	
	/// <summary>
	/// Unity stops coroutines when the object is disabled, so enabling restarts the polling loop
	/// and clears isNext, which a stopped coroutine would leave true.
	/// </summary>
	void OnEnable(){
		isNext = false;
		
		StopCoroutine("ProcessDelay");
		StartCoroutine("ProcessDelay");
	}

	public void OnReposition(){
		agent.transform.position = transformPost[Random.Range(4,transformPost.Length)].position;
	}
	
	IEnumerator ProcessDelay(){
		yield return new WaitForSeconds(0.2f);
		
		if(agent.remainingDistance > 0.0f){
			WalkingProcess();
		}
		else{
			IdleProcess();
		}
		WalkingSequence();
			
		StartCoroutine("ProcessDelay");
	}
	
	void WalkingProcess(){
		if(transform.forward.x > 0.0f){
			if(transform.forward.z > 0.0f){
				anim.Play(aniAction[(int)prosType,(int)eAction.Walk_RU]);
			}
			else{
				anim.Play(aniAction[(int)prosType,(int)eAction.Walk_RD]);
			}
		}
		else{
			if(transform.forward.z > 0.0f){
				anim.Play(aniAction[(int)prosType,(int)eAction.Walk_LU]);
			}
			else{
				anim.Play(aniAction[(int)prosType,(int)eAction.Walk_LD]);
			}							
		}
	}
	
	void IdleProcess(){
		if(transform.forward.x > 0.0f){
			if(transform.forward.z > 0.0f){
				anim.Play(aniAction[(int)prosType,(int)eAction.Idle_RU]);
			}
			else{
				anim.Play(aniAction[(int)prosType,(int)eAction.Idle_RD]);
			}
		}
		else{
			if(transform.forward.z > 0.0f){
				anim.Play(aniAction[(int)prosType,(int)eAction.Idle_LU]);
			}
			else{
				anim.Play(aniAction[(int)prosType,(int)eAction.Idle_LD]);
			}							
		}
	}
	
	/// <summary>
	/// wSeq cycles through 0 (walk), 1 (idle) and 2 (reset only), so each round spends one extra
	/// 0.2 s tick before walking again; nothing starts while isNext is set.
	/// </summary>
	void WalkingSequence(){
		if(!isNext){
			switch(wSeq){
			case 0:
				StartCoroutine("WalkingCity");
				isNext = true;
				wSeq++;
				break;
			case 1:
				StartCoroutine("IdlingCity");
				isNext = true;
				wSeq++;
				break;
			case 2:
				wSeq = 0;
				break;
			}
		}
	}
	
	IEnumerator WalkingCity(){
		agent.SetDestination(transformPost[Random.Range(4,transformPost.Length)].position);
		
		// The integer Random.Range gives 0 to 9 seconds; isNext then clears whether or not the
		// destination was reached.
		yield return new WaitForSeconds(Random.Range(0,10));
		isNext = false;
	}
	
	IEnumerator IdlingCity(){
		// Targets the current position so the agent stays put, then idles for 15 to 24 seconds.
		agent.SetDestination(transform.position);
		
		yield return new WaitForSeconds(0.2f);
		IdleProcess();
		yield return new WaitForSeconds(Random.Range(15,25));
		
		isNext = false;
	}
	
	void OnMouseUp(){
		balloon.SendMessage("OnClickMe");
	}
}
