/*
 * Moves the player character on a NavMesh under outside control: callers set a destination, send
 * it back to its home point or teleport it there, and can poll the remaining distance. Every
 * frame, Update chooses a walk or idle clip from aniAction by whether the agent still has distance
 * to cover and by the quadrant of transform.forward. The home point is entry 3 of SectorGround's
 * transforms.
 */
using UnityEngine;
using System.Collections;

public class PlayerProsMovement : MonoBehaviour {
	/// <summary>
	/// Indexes the single row of aniAction, so Pp_00 is the only valid value.
	/// </summary>
	public enum eType{
		Pp_00 = 0,
	};
	enum eAction{
		Idle_LU = 0,	Idle_RU = 1,	Idle_LD = 2,	Idle_RD = 3,
		Walk_LU = 4,	Walk_RU = 5,	Walk_LD = 6,	Walk_RD = 7
	};
	
	NavMeshAgent agent;
	Animator anim;
	
	Transform[] transformPost;

	int wSeq;
	bool isNext;
	
	string[,] aniAction;
	
	public eType prosType;
	
	void Awake(){
		agent = gameObject.GetComponent<NavMeshAgent>();
		anim = transform.parent.GetComponentInChildren<Animator>();
		// The array includes SectorGround's own transform at index 0; the home point at index 3
		// needs at least four entries.
		transformPost = GameObject.Find("SectorGround").GetComponentsInChildren<Transform>();
		
		agent.transform.position = transformPost[3].position;
		wSeq = Random.Range(0,2);
		isNext = false;
		
		transform.forward = new Vector3(Random.Range(-1.0f,1.0f),
		                                        transform.forward.y,
		                                        Random.Range(-1.0f,1.0f));
		
		aniAction = new string[1,8]{
			{"Pp_00_Idle_L","Pp_00_Idle_R","Pp_00_Idle_L","Pp_00_Idle_R",
			 "Pp_00_Walk_B_L","Pp_00_Walk_B_R","Pp_00_Walk_F_L","Pp_00_Walk_F_R"}
		};
	}
	
	void OnEnable(){
		isNext = false;
	}
	
	void Start () {
	}

	public void OnReposition(){
		// Teleports home and targets the new position, so no earlier destination is pursued.
		agent.transform.position = transformPost[3].position;
		agent.SetDestination(transform.position);
	}
	
	public void OnRecieveDestination(Vector3 target){
		agent.SetDestination(target);
	}
	
	/// <summary>
	/// Returns the agent's remaining path distance, the same value Update uses to choose between
	/// walk and idle clips.
	/// </summary>
	public float GetkRemainDistance(){
		return agent.remainingDistance;
	}
	
	public void OnRecieveBack(){
		agent.SetDestination(transformPost[3].position);
	}
	
	void Update () {
		// Re-evaluated every frame, so the clip switches as soon as the agent's remaining distance
		// changes.
		if(agent.remainingDistance > 0.0f){
			WalkingProcess();
		}
		else{
			IdleProcess();
		}
	}
	
	/// <summary>
	/// A forward x or z of exactly 0 counts as left or down.
	/// </summary>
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
		agent.SetDestination(transformPost[Random.Range(0,transformPost.Length)].position);
		
		yield return new WaitForSeconds(Random.Range(5,10));
		isNext = false;
	}
	
	IEnumerator IdlingCity(){
		agent.SetDestination(transform.position);
		
		yield return new WaitForSeconds(0.2f);
		IdleProcess();
		yield return new WaitForSeconds(Random.Range(2,4));
		
		isNext = false;
	}
}
