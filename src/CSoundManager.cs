/*
 * Singleton audio hub that lives across scene loads and owns one AudioListener plus five
 * AudioSources on its own GameObject. The five sources are for one-shot effects, a looping gauge
 * sound, a pair of BGM sources used for crossfades, and a separate voice source for character and
 * heroine lines. Effect methods check OptionManager's SndEffOn and BGM methods check SndBGMOn
 * before playing; the voice methods on the ment source do not check either flag and are muted
 * through MentSoundOnOff instead. Character voice clips are resolved to file names and loaded
 * through AssetBundleManager, while BGM and a few effects come from Resources. Initialize must run
 * before PlayBGM(int), or the indexed clips are null.
 */
using System;
using UnityEngine;


public class CSoundManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the latest instance; callers reach the manager through it.
	/// </summary>
	public static CSoundManager Instance { get; set; }
	/// <summary>
	/// Crossfade length in seconds, used by FixedUpdate to size each volume step.
	/// </summary>
	private const float c_fFadeTime = 1.5f;

	private Transform m_transform;
	private AudioListener m_Listener;
	private AudioSource m_Source;
	private AudioSource m_LoopSource;
	/// <summary>
	/// Previous and current BGM sources; PlayBGM(int) moves the playing clip to Prev and fades it
	/// out while Cur fades in.
	/// </summary>
	private AudioSource m_BGMSourcePrev;
	private AudioSource m_BGMSourceCur;
	private AudioSource m_MentSource;

	/// <summary>
	/// Indexed by PlayBGM(int): 0 battle, 1 main, 2 manage, filled by Initialize.
	/// </summary>
	private AudioClip[] m_BGM = new AudioClip[3];

	/// <summary>
	/// BGMVolume is the target level for both direct BGM play and crossfades; Volume is the level
	/// given to the effect, loop and voice sources.
	/// </summary>
	public float BGMVolume { get; set; }
	public float Volume { get; set; }

	/// <summary>
	/// True while a crossfade is running; PlayBGM(int) sets it and FixedUpdate clears it once Cur
	/// reaches BGMVolume.
	/// </summary>
	private bool					bProcBGM;
	private float					ProcBGMTime;

	/// <summary>
	/// Indices into m_BGM of the previous and current page passed to PlayBGM(int).
	/// </summary>
	private int						nPrevBGM;
	private int						nCurBGM;

	public AudioClip				ClickAudioClip;

	/// <summary>
	/// Heroine voice clips searched by clip name in GetMentSoundAudioClip; because they are public,
	/// Unity serializes them so they can be assigned in the inspector.
	/// </summary>
	public AudioClip[]				ManHeroinMentList	= new AudioClip[21];
	public AudioClip[]				WomanHeroinMentList = new AudioClip[21];

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);

		// Seeds Unity's random generator from elapsed time in milliseconds; GetRandomCharSound
		// later draws from it.
		UnityEngine.Random.seed = (int)(Time.time * 1000);

		m_transform = transform;
		// All sources sit on this persistent object, so playback is not cut by scene loads.
		m_Listener = m_transform.gameObject.AddComponent<AudioListener>();
		m_Source = m_Listener.gameObject.AddComponent<AudioSource>();
		m_LoopSource = m_Listener.gameObject.AddComponent<AudioSource>();
		m_BGMSourcePrev = m_Listener.gameObject.AddComponent<AudioSource>();
		m_BGMSourceCur = m_Listener.gameObject.AddComponent<AudioSource>();
		m_MentSource = m_Listener.gameObject.AddComponent<AudioSource>();

		BGMVolume = 0.4f;
		Volume = 1.0f;

		// Only the gauge source and the two BGM sources loop; m_Source and m_MentSource play
		// one-shots.
		m_LoopSource.loop = true;

		m_BGMSourcePrev.loop = true;
		m_BGMSourceCur.loop = true;

		// Volume is copied into the sources only here; later changes to Volume reach only
		// m_MentSource, through MentSoundOnOff(true).
		m_Source.volume = Volume;
		m_LoopSource.volume = Volume;
		m_MentSource.volume = Volume;
	}

	void FixedUpdate()
	{
		if (bProcBGM)
		{
			// ProcBGMTime is reset before the step is added, so every fixed tick moves each volume
			// by the same amount: with BGMVolume 0.4 and fixedDeltaTime 0.02, the step is
			// 0.4*0.02/1.5 ≈ 0.0053, about 75 ticks (1.5 s) to reach full volume.
			ProcBGMTime = 0;
			ProcBGMTime += Time.fixedDeltaTime;
			float fVolume = BGMVolume * ProcBGMTime / CSoundManager.c_fFadeTime;
			m_BGMSourcePrev.volume -= fVolume;
			m_BGMSourceCur.volume += fVolume;

			// Once Cur reaches the target, it is pinned to exactly BGMVolume and the old clip is
			// dropped from Prev.
			if (m_BGMSourceCur.volume >= BGMVolume)
			{
				bProcBGM = false;
				ProcBGMTime = 0;

				m_BGMSourceCur.volume = BGMVolume;
				m_BGMSourcePrev.clip = null;
			}
		}
	}

	/// <summary>
	/// Each clip is loaded only while its slot is still null, so repeated calls do not reload.
	/// </summary>
	public void Initialize()
	{
		if (m_BGM[0] == null)
		{
			m_BGM[0] = Resources.Load("Sound/MainBGM_Battle") as AudioClip;
		}

		if (m_BGM[1] == null)
		{
			m_BGM[1] = Resources.Load("Sound/MainBGM_Main") as AudioClip;
		}

		if (m_BGM[2] == null)
		{
			m_BGM[2] = Resources.Load("Sound/MainBGM_Manage") as AudioClip;
		}
	}

	/// <summary>
	/// Sound를 끄고 켤 수 있다.
	/// </summary>
	public void MentSoundOnOff(bool bOn)
	{
		// Muting sets the source volume to 0 instead of stopping it; a null source is ignored.
		if (bOn == true && m_MentSource != null)
		{
			m_MentSource.volume = Volume;
		}
		else if (bOn == false && m_MentSource != null)
		{
			m_MentSource.volume = 0;
		}
	}

	///<summary>
	/// arAudioClip의 nIndex 위치에 있는 AudioClip을 Play시킨다.
	///</summary>
	public void PlayAudioClip(AudioClip[] arAudioClip, int nIndex)
	{
		// nIndex must be inside arAudioClip; a null entry is skipped without sound.
		if (!Singleton<OptionManager>.Instance.SndEffOn) return; 

		if (arAudioClip[nIndex] != null)
		{
			m_Source.PlayOneShot(arAudioClip[nIndex], m_Source.volume);
		}
	}
	
	#region Ask Sound

	private string GetRandomCharSound(int charID, string fileNameFormat, int minIdx = 1, int maxIdx = 3)
	{
		// Integer Random.Range excludes its upper bound, hence maxIdx + 1: with 1..3 the index is
		// 1, 2 or 3.
		int rndIdx = UnityEngine.Random.Range(minIdx, maxIdx + 1);

		// For example, charID 105 with "snd_{0}_battle{1}" and index 2 gives "snd_105_battle2".
		string fileName = string.Format(fileNameFormat, charID, rndIdx);

		byte[] sndBytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(fileName);
		// If the chosen variant is not in the loaded bundles, the code falls back to variant 1 of
		// the same character; that name is returned without being checked.
		if (sndBytes == null)
		{
			fileName = string.Format(fileNameFormat, charID, 1);
		}

		return fileName;
	}

	/// <summary>
	/// filename으로 사운드 실행
	/// </summary>
	public void PlaySound(string fileName)
	{
		if (!Singleton<OptionManager>.Instance.SndEffOn) {
			return;
		}

		string file = fileName;
		// Plays on the shared effect source through AssetBundleManager.
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(m_Source, file, typeof(AudioClip));
	}

	private void PlayRandomCharSound(int charID, string fileNameFormat, int minIdx = 1, int maxIdx = 3, bool bStopPrevSnd = false, Action<string> ActionBubble = null)
	{
		// Characters found in the DB are voiced by their Ch_Sound_ID, so several characters can
		// share one voice set; unknown IDs are used as given.
		Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(charID);
		if (character != null)
		{
			charID = character.Ch_Sound_ID;
		}

		// The optional stop keeps the new line from overlapping one still playing on the voice
		// source.
		if (bStopPrevSnd)
			m_MentSource.Stop();

		string fileName = GetRandomCharSound(charID, fileNameFormat, minIdx, maxIdx);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(m_MentSource, fileName, typeof(AudioClip));

		// The callback gets the resolved file name right after the load is requested.
		if (ActionBubble != null)
		{
			ActionBubble(fileName);
		}
	}

	private void PlayCharSound(int charID, string fileNameFormat, int index, bool bStopPrevSnd, Action<string> ActionBubble = null)
	{
		Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(charID);
		if (character != null)
		{
			charID = character.Ch_Sound_ID;
		}

		if (bStopPrevSnd)
			m_MentSource.Stop();

		// Fixed variant: the index is formatted directly, with no existence check or fallback.
		string fileName = string.Format(fileNameFormat, charID, index);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(m_MentSource, fileName, typeof(AudioClip));

		if (ActionBubble != null)
		{
			ActionBubble(fileName);
		}
	}

	public void PlayBattleRandomCharSound(AudioSource AudioSrc, int nCharID, int nMinIdx = 1, int nMaxIdx = 3)
	{
		Character Character = SingletonBehaviour<DBManager>.Instance.GetCharacter(nCharID);

		if (Character != null)
		{
			nCharID = Character.Ch_Sound_ID;
		}

		// Ch_Sound_ID를 참조한다.
		string fileName = GetRandomCharSound(nCharID, "snd_{0}_battle{1}", nMinIdx, nMaxIdx);
		// Unlike the other character methods, this plays on the caller's source and skips the
		// SndEffOn check.
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(AudioSrc, fileName, typeof(AudioClip));
	}

	/// <summary>
	/// 전투시 : 캐릭터  플레이
	/// </summary>
	public void PlayCharBattleSound(int charID, bool bStopPrevSnd = false, Action<string> _ActionBubble = null)
	{
		PlayRandomCharSound(charID, "snd_{0}_battle{1}", 1, 3, bStopPrevSnd, _ActionBubble);
	}

	public void PlayCharBattleSound(int charID, int index, bool bStopPrevSnd = false, Action<string> _ActionBubble = null)
	{
		PlayCharSound(charID, "snd_{0}_battle{1}", index, bStopPrevSnd, _ActionBubble);
	}

	/// <summary>
	/// 대기중 : 캐릭터  플레이
	/// </summary>
	public void PlayCharIdleSound(int charID, bool bStopPrevSnd = false, Action<string> _ActionBubble = null)
	{
		PlayRandomCharSound(charID, "snd_{0}_idle{1}", 1, 3, bStopPrevSnd, _ActionBubble);
	}

	public void PlayCharIdleSound(int charID, int index, bool bStopPrevSnd = false, Action<string> _ActionBubble = null)
	{
		PlayCharSound(charID, "snd_{0}_idle{1}", index, bStopPrevSnd, _ActionBubble);
	}

	public void PlayAppearSound(int charID, bool bStopPrevSnd = false, Action<string> _ActionBubble = null)
	{
		Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(charID);
		if (character != null)
		{
			// Manager positions get an idle line and all others a battle line; a charID not found
			// in the DB plays nothing.
			if (eChPositionExt.IsManager(character.Ch_Position))
			{
				PlayCharIdleSound(charID, bStopPrevSnd, _ActionBubble);
			}
			else
			{
				PlayCharBattleSound(charID, bStopPrevSnd, _ActionBubble);
			}
		}
	}

	/// <summary>
	/// 전투준비 : 캐릭터  플레이
	/// </summary>
	public void PlayCharReadySound(int charID, bool _bStopPrevSnd = false)
	{
		PlayRandomCharSound(charID, "snd_{0}_ready{1}", 1, 3, _bStopPrevSnd);
	}

	public void PlayCharReadySound(int charID, int index, bool bStopPrevSnd = false, Action<string> _ActionBubble = null)
	{
		PlayCharSound(charID, "snd_{0}_ready{1}", index, bStopPrevSnd, _ActionBubble);
	}	

	/// <summary>
	/// 공격 : 캐릭터  플레이
	/// </summary>
	public void PlayCharActionSound(int charID)
	{
		PlayRandomCharSound(charID, "snd_{0}_action{1}");
	}

	public void PlayCharActionSound(int charID, int index, bool bStopPrevSnd = false, Action<string> _ActionBubble = null)
	{
		PlayCharSound(charID, "snd_{0}_action{1}", index, bStopPrevSnd, _ActionBubble);
	}

	/// <summary>
	/// 골 성공 : 캐릭터  플레이
	/// </summary>
	public void PlayGoalSuccess(int nCharID)
	{
		PlayRandomCharSound(nCharID, "snd_{0}_win{1}");
	}

	/// <summary>
	/// 전투승리시 : 캐릭터  플레이
	/// </summary>
	public void PlayCharWinSound(int charID, int index, bool bStopPrevSnd = false, Action<string> _ActionBubble = null)
	{
		PlayCharSound(charID, "snd_{0}_win{1}", index, bStopPrevSnd, _ActionBubble);
	}

	public void PlayCharLoseSound(int charID, int index, bool bStopPrevSnd = false, Action<string> _ActionBubble = null)
	{
		PlayCharSound(charID, "snd_{0}_lose{1}", index, bStopPrevSnd, _ActionBubble);
	}

	public void PlayCharSkillSound(int charID, int index, bool bStopPrevSnd = false, Action<string> _ActionBubble = null)
	{
		PlayCharSound(charID, "snd_{0}_skill{1}", index, bStopPrevSnd, _ActionBubble);
	}
	#endregion

	/// <summary>
	/// Ment Clip List에서 fileName과 일치하는 AudioClip을 재생한다.
	/// </summary>
	public void PlayMentSound(string fileName)
	{
		PlayMentSound(GetMentSoundAudioClip(fileName));
	}

	public void PlayMentSound(AudioClip audioClip)
	{
		// Stopping first ends any line already on the voice source, so this one does not overlap
		// it.
		m_MentSource.Stop();
		m_MentSource.PlayOneShot(audioClip, m_MentSource.volume);
	}

	public void UpdateScenePlayMentSound(AudioClip audioClip)
	{
		m_MentSource.Stop();
		m_MentSource.PlayOneShot(audioClip, m_MentSource.volume);
	}
	public AudioClip GetMentSoundAudioClip(string fileName)
	{
		// DefaultCard 2 selects the woman list and every other value the man list; the search is
		// linear by clip name and returns null when nothing matches.
		if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard == 2) //선호카드가 Woman일때 조회
		{
			for (int i = 0; i < WomanHeroinMentList.Length; i++)
			{
				if (WomanHeroinMentList[i].name == fileName)
				{
					return WomanHeroinMentList[i];
				}
			}
		}
		else // 그외 조회
		{
			for (int i = 0; i < ManHeroinMentList.Length; i++)
			{
				if (ManHeroinMentList[i].name == fileName)
				{
					return ManHeroinMentList[i];
				}
			}
		}

		return null;
	}

	/// <summary>
	/// 매치 : 전투 사운드 플레이
	/// </summary>
	public void PlayMatchBattle(int nIndex)
	{
		if (!Singleton<OptionManager>.Instance.SndEffOn) return;

		// nIndex picks the variant, e.g. 2 gives snd_match_battle2.
		string file = string.Format("snd_match_battle{0}", nIndex);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(m_Source, file, typeof(AudioClip));
	}

	/// <summary>
	/// 큐브 :  활성 / 비활성
	/// </summary>
	public void PlayCubeEnable(bool bEnable)
	{
		if (!Singleton<OptionManager>.Instance.SndEffOn) return;
		if (bEnable)
		{
			SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(m_Source, "snd_match_activate", typeof(AudioClip));
		}
		else
		{
			SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(m_Source, "snd_match_cancel", typeof(AudioClip));
		}
	}

	/// <summary>
	/// 전투시작 플레이
	/// </summary>
	public void PlayBattleStart()
	{
		if (!Singleton<OptionManager>.Instance.SndEffOn) return;

		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(m_Source, "snd_match_start", typeof(AudioClip));
	}

	/// <summary>
	/// 전투시 : 캐릭터 플레이
	/// </summary>
	public void PlayBattleCardUp(int nCharID, int nMinIdx = 1, int nMaxIdx = 3, Action<string> _ActionBubble = null)
	{
		PlayRandomCharSound(nCharID, "snd_{0}_battle{1}", 1, 3, false, _ActionBubble);
	}

	/// <summary>
	/// 전투승리시 : 캐릭터 플레이
	/// </summary>
	public void PlayBattleWin(int nCharID, int nMinIdx = 1, int nMaxIdx = 3, Action<string> _ActionBubble = null)
	{
		PlayRandomCharSound(nCharID, "snd_{0}_win{1}", 1, 3, false, _ActionBubble);
	}

	/// <summary>
	/// 전투패배시 : 캐릭터 플레이
	/// 캐릭터 / 인덱스
	/// </summary>
	public void PlayBattleLose(int nCharID, Action<string> _ActionBubble = null)
	{
		// Always uses variant 1 of the nCharID passed in.
		string fileName = string.Format("snd_{0}_lose1", nCharID);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(m_MentSource, fileName, typeof(AudioClip));

		if (_ActionBubble != null)
		{
			_ActionBubble(fileName);
		}
	}

	/// <summary>
	///  전투 스킬 : 캐릭터 플레이
	/// </summary>
	public void PlayBattleSkill(int nCharID, int nMinIdx = 1, int nMaxIdx = 2, Action<string> _ActionBubble = null)
	{
		PlayRandomCharSound(nCharID, "snd_{0}_skill{1}", nMinIdx, nMaxIdx, false, _ActionBubble);
	}

	/// <summary>
	/// BGM : 플레이
	/// </summary>
	public void PlayBGM(int nPage)
	{
		if (!Singleton<OptionManager>.Instance.SndBGMOn) return;

		// nPage must be 0..2 to index m_BGM.
		nPrevBGM = nCurBGM;
		nCurBGM = nPage;

		// With no current clip there is nothing to fade from, so the new clip starts directly at
		// BGMVolume.
		if (m_BGMSourceCur.clip == null)
		{
			m_BGMSourceCur.clip = m_BGM[nCurBGM];
			m_BGMSourceCur.volume = BGMVolume;
			m_BGMSourceCur.Play();
		}
		else
		{
			// Crossfade: the playing clip moves to Prev at full volume at its current position,
			// the new clip starts on Cur at volume 0 from that same time, and FixedUpdate then
			// shifts volume between them.
			bProcBGM = true;
			ProcBGMTime = 0;
			m_BGMSourcePrev.clip = m_BGMSourceCur.clip;
			m_BGMSourcePrev.volume = BGMVolume;
			m_BGMSourcePrev.Play();
			m_BGMSourcePrev.time = m_BGMSourceCur.time;

			m_BGMSourceCur.clip = m_BGM[nCurBGM];
			m_BGMSourceCur.volume = 0;
			m_BGMSourceCur.Play();
			m_BGMSourceCur.time = m_BGMSourcePrev.time;
		}
	}

	/// <summary>
	/// BGM : 플레이
	/// </summary>
	private void PlayBGM(string fileName)
	{
		if (!Singleton<OptionManager>.Instance.SndBGMOn) return;

		// Loads from Resources/Sound and starts from the beginning at BGMVolume with no crossfade,
		// replacing whatever Cur was playing.
		m_BGMSourceCur.clip = Resources.Load(string.Format("Sound/{0}", fileName)) as AudioClip;
		m_BGMSourceCur.volume = BGMVolume;
		m_BGMSourceCur.time = 0;
		m_BGMSourceCur.Play();
	}

	public void PlayBattleBGM()
	{
		PlayBGM("battle_bgm_3");
	}

	public void PlayBattleColosseumBGM()
	{
		PlayBGM("battle_bgm_2");
	}

	public void PlayLoginBGM()
	{
		PlayBGM("battle_bgm_earth");
	}

	public void PlayGachaBgSound()
	{
		PlayBGM("snd_music_gacha");
	}

	public void PlayGachaBgSound2()
	{
		PlayBGM("snd_card_background");
	}

	public void StopBGM()
	{
		if (m_BGMSourceCur != null)
		{
			// Only the current BGM source is stopped.
			m_BGMSourceCur.Stop();
		}
	}

	
	/// <summary>
	/// PlaySoundAssetBundle applies its SndEffOn check only when handed this exact source.
	/// </summary>
	public AudioSource GetDefaultSource()
	{
		return m_Source;
	}

	public AudioSource GetMentSource()
	{
		return m_MentSource;
	}

	public void PlaySoundAssetBundle(AudioSource AudioSrc, AssetBundle assetbundle)
	{
		// Only the effect source is gated by SndEffOn; any other source passed in plays
		// regardless. The bundle's mainAsset is cast to AudioClip.
		if (AudioSrc == m_Source && !Singleton<OptionManager>.Instance.SndEffOn) return;

		AudioClip audioClip = assetbundle.mainAsset as AudioClip;
		AudioSrc.PlayOneShot(audioClip, AudioSrc.volume);
	}

	public void PlaySkillElementSound(eChElement element)
	{
		string fileName = string.Empty;
		// electric and light share the same clip.
		switch (element)
		{
			case eChElement.fire: fileName = "snd_skill_fire"; break;
			case eChElement.electric: fileName = "snd_skill_light"; break;
			case eChElement.wind: fileName = "snd_skill_wind"; break;
			case eChElement.light: fileName = "snd_skill_light"; break;
			case eChElement.darkness:fileName = "snd_skill_darkness"; break;
		}
		PlaySound(fileName);
	}

	public void PlayExpProgressSound()
	{
		if (!Singleton<OptionManager>.Instance.SndEffOn) return;

		// The clip loops on m_LoopSource until StopExpProgressSound runs; it is reloaded from
		// Resources on each call.
		AudioClip audioClip = Resources.Load("Sound/snd_gage") as AudioClip;
		m_LoopSource.clip = audioClip;
		m_LoopSource.Play();
	}

	public void StopExpProgressSound()
	{
		m_LoopSource.Stop();
	}

	public void PlayTitleLogo()
	{
		if (!Singleton<OptionManager>.Instance.SndEffOn) return;
		m_Source.PlayOneShot(Resources.Load("Sound/snd_title_logo") as AudioClip);
	}
}
