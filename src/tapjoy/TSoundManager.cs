/*
 * Plays clips loaded by name from Resources/Sound through one AudioSource, as looping BGM or
 * overlapping one-shot sounds; Instance finds or creates the component.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class TSoundManager : MonoBehaviour
{
	private const bool PRINT_LOG = false;

	private AudioSource Audio;

	private static TSoundManager s_Instance = null;                // 클리어 후 다시 파인드하지 않도록
	private int m_nClickSound;
	private AudioClip m_acBGM;
	private AudioClip[] m_acClickSound = new AudioClip[10];		// 10개까지 고정
	
	public static TSoundManager Instance
	{
		get
		{
			if (s_Instance == null)
			{				
				s_Instance = (TSoundManager)FindObjectOfType(typeof(TSoundManager));
			}
			if (s_Instance == null)
			{
				GameObject container = new GameObject("TSoundManager");
				s_Instance = (TSoundManager)container.AddComponent(typeof(TSoundManager));
			}
			return s_Instance;
		}
	}

	void OnApplicatinQuit()
	{
		s_Instance = null;
	}

	void Start()
	{
	}

	void Awake()
	{
		Audio = gameObject.GetComponent<AudioSource>();
		Audio.rolloffMode = AudioRolloffMode.Linear;
	}

	public void PlaySound(string sCode)
	{
		// Each call loads into the next of 10 slots in turn (slot = count % 10), so the 11th call
		// reuses slot 0; PlayOneShot lets sounds overlap without replacing the BGM clip.
		m_acClickSound[m_nClickSound % 10] = Resources.Load("Sound/" + sCode) as AudioClip;

		Audio.volume = 1f;
		Audio.PlayOneShot(m_acClickSound[m_nClickSound % 10]);

		m_nClickSound++;
	}

	public void PlayBGM(string sCode)
	{
		// Two display-style names are mapped to resource names, so "city BGM" loads
		// Sound/City_BGM; other codes are used as given.
		if (sCode == "city BGM")
		{
			sCode = "City_BGM";
		}
		if (sCode == "Farm BGM")
		{
			sCode = "Farm_BGM";
		}
		
		m_acBGM = Resources.Load("Sound/" + sCode) as AudioClip;

		Audio.loop = true;
		Audio.clip = m_acBGM;
		Audio.Play();
	}
}
