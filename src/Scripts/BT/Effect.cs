/*
 * SetScript parses a comma-separated line of five fields: effect name, x offset, y offset,
 * visibility flag and delay in milliseconds. Begin restarts the timer. When the delay passes,
 * Update spawns the "Effect/" prefab at the computed world position, then hides this RawImage
 * unless the flag was "1". If the RawImage is already disabled at that moment, nothing is spawned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class Effect : MonoBehaviour {
	
	bool			m_bEnalble;
	float			m_fTimerCount;
	float			m_fTimerEnd;
	Vector3			m_stPos;
	bool			m_bVisible;
	string			m_sEffect;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if( m_bEnalble == false ){
			return;
		}
		m_fTimerCount += Time.deltaTime;
		// The timer counts seconds and the end is in milliseconds: 500 fires after 0.5 seconds.
		if( ( m_fTimerCount * 1000.0f ) > m_fTimerEnd ){
			m_bEnalble = false;

			if( gameObject.GetComponent<RawImage>().enabled == false ){
				return;
			}
			string		sPath;
			sPath = "Effect/" + m_sEffect;
			GameObject		aoi;
			aoi = (GameObject)Instantiate( Resources.Load( sPath ), m_stPos, Quaternion.identity );

			if( m_bVisible == false ){
				RawImage m_RawImg;
				m_RawImg = gameObject.GetComponent<RawImage>();
				m_RawImg.enabled = false;
			}
			
		}

	}

	public void SetScript( string sScript ){
		ArrayList aryWork;
		aryWork = new ArrayList();
		string[] sScriptBuf = sScript.Split(new string[] { "," }, StringSplitOptions.None);
		aryWork.AddRange( sScriptBuf );

		// Lines without exactly five fields are ignored, keeping earlier values.
		if( aryWork.Count == 5 ){
			m_sEffect			= aryWork[ 0 ].ToString();

			// Subtracting y makes positive script offsets point downward.
			m_stPos.x			= ( transform.localPosition.x + float.Parse( aryWork[ 1 ].ToString() ) ) * 0.01388f;
			m_stPos.y			= ( transform.localPosition.y - float.Parse( aryWork[ 2 ].ToString() ) ) * 0.01388f;

			float fRate;
			fRate = Screen.height;
			// fRateWork equals width/height × 720/1280: 1 on a 16:9 screen, 0.75 on 4:3.
			fRate = Screen.width / fRate;
			float fWorkWidth = 720 * fRate;
			float fWorkHeight = 1280;
			float fRateWork;
			fWorkHeight = fWorkHeight / 10;
			fWorkWidth = fWorkWidth / 10;
			fRateWork = fWorkWidth / fWorkHeight;
			m_stPos.x = m_stPos.x * fRateWork;
			
			m_stPos.z = -150.0f;
			m_bVisible			= aryWork[ 3 ].ToString().CompareTo( "1" ) == 0;
			m_fTimerEnd			= float.Parse( aryWork[ 4 ].ToString() );
		}
	}

	public void Begin(){
		m_fTimerCount	= 0.0f;
		m_bEnalble		= true;
	}
}
