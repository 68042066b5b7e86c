using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Persistent sound player. It keeps the first instance across scenes, loops the background music,
/// and plays effects on pooled AudioSources.
/// </summary>
public class SoundManager : MonoBehaviour {
	
	public static SoundManager manager;//singleton
	private Dictionary<AudioEvent,PlaySound> mappedFunctions;//mapped functions
	
	[Range(0f,1f)]
	public float fxVolume=.5f;//fx volume
	[Range(0f,1f)]
	public float musicVolume=.5f;//background music volume
	public AudioClip backgroundMusic;

	public List<AudioClip> starsAquired;
	public List<AudioClip> spikeSounds;
	public List<AudioClip> blackHole;
	public List<AudioClip> reverseBlackHole;
	public List<AudioClip> portalSounds;
	public List<AudioClip> endOpenSounds;
	public List<AudioClip> endEnterSounds;
	public List<AudioClip> wallHitSounds;
	public List<AudioClip> collectSounds;
	public List<AudioClip> launchSounds;
	public List<AudioClip> drawPathSounds;
	public List<AudioClip> clickSounds;

	/*
	sources
	*/
	private List<AudioSource> toBeUsed;
	private AudioSource backgroundSource;
	private AudioSource fxSource;
	private GameObject source;
	void Awake()
	{
		//singleton
		if(manager!=null)
		{
			// Destroy is deferred, so this copy still runs the rest of Awake.
			Destroy(gameObject);
		}
		else
		{
			manager=this;
			// Passing the component keeps its whole GameObject, with the pooled sources under it,
			// across scene loads.
			DontDestroyOnLoad(this);
		}
		
		//audio sources list
		toBeUsed=new List<AudioSource>();
		//functions map
		mappedFunctions=new Dictionary<AudioEvent,PlaySound>();
		// Every AudioEvent passed to PlaySound needs an entry here. An unmapped event throws
		// KeyNotFoundException, and a repeated Add throws ArgumentException.
		mappedFunctions.Add(AudioEvent.StarAquired,new PlaySound(PlayStarAquired));
		mappedFunctions.Add(AudioEvent.Spike,new PlaySound(PlaySpikeSound));
		mappedFunctions.Add(AudioEvent.GravityEntity,new PlaySound(PlayGravityEntitySound));
		mappedFunctions.Add(AudioEvent.Portal,new PlaySound(PlayPortalSound));
		mappedFunctions.Add(AudioEvent.EndPortalOpen,new PlaySound(PlayEndPortalOpenSound));
		mappedFunctions.Add(AudioEvent.EndPortalEnter,new PlaySound(PlayEndPortalEnterSound));
		mappedFunctions.Add(AudioEvent.WallHit,new PlaySound(PlayWallHitSound));
		mappedFunctions.Add(AudioEvent.Collect,new PlaySound(PlayCollectSound));
		mappedFunctions.Add(AudioEvent.DrawPath,new PlaySound(PlayDrawPathSound));
		mappedFunctions.Add(AudioEvent.Launch,new PlaySound(PlayLaunchPlayerSound));
		mappedFunctions.Add(AudioEvent.Click,new PlaySound(PlayClickSound));
	}

	void Start()
	{
		//start BG music
		PlayBackGroundMusic();
	}

	public void UpdatePlayingSounds()
	{
		// Only the music changes here. Effects pick up fxVolume the next time they play.
		backgroundSource.volume=musicVolume;
	}

	//call play sound from a enum and a param that can be passed if needed
	public float PlaySound(AudioEvent audioEvent,int param=0)
	{
		// param is read only by the star sound, where it is a 1-based index, and the gravity
		// entity sound, where above 0 means blackHole. The others pick a random clip. The return
		// value is the clip length in seconds.
		return mappedFunctions[audioEvent](param);
	}

	//update the background music volume
	public void UpdateBackGroundMusic()
	{
		// Guards calls made before Start has created the music source.
		if(!backgroundSource)
			return;

		backgroundSource.volume=musicVolume;
	}

	private void PlayBackGroundMusic()
	{
		//create source
		source=new GameObject("backgroundMusic");
		source.transform.parent=transform;
		
		//add source to it
		backgroundSource=source.AddComponent<AudioSource>();
		
		//set up song and loop it
		backgroundSource.clip=backgroundMusic;
		// Volume is not set here, so musicVolume applies only after UpdateBackGroundMusic or
		// UpdatePlayingSounds runs.
		backgroundSource.loop=true;
		backgroundSource.Play();
	}

	/// <summary>
	/// id is 1-based, so 1 plays starsAquired[0]. An id of 0, or above the list count, throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	private float PlayStarAquired(int id)
	{
		fxSource=GetAudioSourceInstance("star_sound_"+id);
		
		//set up sound
		fxSource.volume=fxVolume;
		fxSource.clip=starsAquired[id-1];
		//play sound
		fxSource.Play();
		//recicle the source after its done
		StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));

		return fxSource.clip.length;
	}

	private float PlaySpikeSound(int id)
	{
		// Integer Random.Range excludes the max, so id is a valid index. An empty list gives 0,
		// and indexing it throws.
		id=Random.Range(0,spikeSounds.Count);
		fxSource=GetAudioSourceInstance("spike_sound_"+id);
		
		//set up sound
		fxSource.volume=fxVolume;
		fxSource.clip=spikeSounds[id];
		//play sound
		fxSource.Play();
		//recicle the source after its done
		StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));

		return fxSource.clip.length;
	}

	/// <summary>
	/// An id above 0 picks from blackHole, and an id of 0 or below picks from reverseBlackHole.
	/// </summary>
	private float PlayGravityEntitySound(int id)
	{
		//black hole
		if(id>0)
		{
			id=Random.Range(0,blackHole.Count);
			fxSource=GetAudioSourceInstance("gravity_entity_atract_"+id);
			
			//set up sound
			fxSource.volume=fxVolume;
			fxSource.clip=blackHole[id];
			//play sound
			fxSource.Play();
			//recicle the source after its done
			StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));
			
			return fxSource.clip.length;
		}
		//reflect
		else
		{
			id=Random.Range(0,reverseBlackHole.Count);
			fxSource=GetAudioSourceInstance("gravity_entity_reflect_"+id);
			
			//set up sound
			fxSource.volume=fxVolume;
			fxSource.clip=reverseBlackHole[id];
			//play sound
			fxSource.Play();
			//recicle the source after its done
			StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));
			
			return fxSource.clip.length;
		}
	}

	private float PlayPortalSound(int id)
	{
		id=Random.Range(0,portalSounds.Count);
		fxSource=GetAudioSourceInstance("portal_sound_"+id);
		
		//set up sound
		fxSource.volume=fxVolume;
		fxSource.clip=portalSounds[id];
		//play sound
		fxSource.Play();
		//recicle the source after its done
		StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));

		return fxSource.clip.length;
	}

	private float PlayEndPortalOpenSound(int id)
	{
		id=Random.Range(0,endOpenSounds.Count);
		fxSource=GetAudioSourceInstance("end_portal_open_sound_"+id);
		
		//set up sound
		fxSource.volume=fxVolume;
		fxSource.clip=endOpenSounds[id];
		//play sound
		fxSource.Play();
		//recicle the source after its done
		StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));

		return fxSource.clip.length;
	}

	private float PlayEndPortalEnterSound(int id)
	{
		id=Random.Range(0,endEnterSounds.Count);
		fxSource=GetAudioSourceInstance("end_portal_enter_sound_"+id);
		
		//set up sound
		fxSource.volume=fxVolume;
		fxSource.clip=endEnterSounds[id];
		//play sound
		fxSource.Play();
		//recicle the source after its done
		StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));

		return fxSource.clip.length;
	}

	private float PlayWallHitSound(int id)
	{
		id=Random.Range(0,wallHitSounds.Count);
		fxSource=GetAudioSourceInstance("wall_hit_sound_"+id);
		
		//set up sound
		fxSource.volume=fxVolume;
		fxSource.clip=wallHitSounds[id];
		//play sound
		fxSource.Play();
		//recicle the source after its done
		StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));

		return fxSource.clip.length;
	}

	private float PlayCollectSound(int id)
	{
		id=Random.Range(0,collectSounds.Count);
		fxSource=GetAudioSourceInstance("collect_sound_"+id);
		
		//set up sound
		fxSource.volume=fxVolume;
		fxSource.clip=collectSounds[id];
		//play sound
		fxSource.Play();
		//recicle the source after its done
		StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));

		return fxSource.clip.length;
	}

	private float PlayLaunchPlayerSound(int id)
	{
		id=Random.Range(0,launchSounds.Count);
		fxSource=GetAudioSourceInstance("launch_sound_"+id);
		
		//set up sound
		fxSource.volume=fxVolume;
		fxSource.clip=launchSounds[id];
		//play sound
		fxSource.Play();
		//recicle the source after its done
		StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));

		return fxSource.clip.length;
	}

	private float PlayDrawPathSound(int id)
	{
		id=Random.Range(0,drawPathSounds.Count);
		fxSource=GetAudioSourceInstance("draw_path_sound_"+id);
		
		//set up sound
		fxSource.volume=fxVolume;
		fxSource.clip=drawPathSounds[id];
		//play sound
		fxSource.Play();
		//recicle the source after its done
		StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));

		return fxSource.clip.length;
	}

	private float PlayClickSound(int id)
	{
		id=Random.Range(0,clickSounds.Count);
		fxSource=GetAudioSourceInstance("click_sound_"+id);
		
		//set up sound
		fxSource.volume=fxVolume;
		fxSource.clip=clickSounds[id];
		//play sound
		fxSource.Play();
		//recicle the source after its done
		StartCoroutine(RecicleAudioSource(fxSource,fxSource.clip.length));

		return fxSource.clip.length;
	}

	/// <summary>
	/// WaitForSeconds follows Time.timeScale, so a slowed scale keeps the source out of the pool
	/// longer than the clip.
	/// </summary>
	private IEnumerator RecicleAudioSource(AudioSource source,float waitTime)
	{
		//wait till clip its atually done
		yield return new WaitForSeconds(waitTime);
		//disable AudioSource
		fxSource.loop=false;
		// A disabled source marks itself free, and its GameObject stays under this object until
		// reused.
		source.enabled=false;
		//add source to recicle list
		toBeUsed.Add(source);
	}

	//return a reciceld Audiosource or create a new one
	private AudioSource GetAudioSourceInstance(string iName)
	{
		//if we dont have any ready to use, then a new one be created
		if(toBeUsed.Count>0)
		{
			// The oldest free source is reused first and renamed for the new sound.
			AudioSource audioInst=toBeUsed[0];
			audioInst.name=iName;
			toBeUsed.RemoveAt(0);
			audioInst.enabled=true;
			return audioInst;
		}
		else {
			// New sources are children of this persistent object, so the pool survives scene
			// loads.
			source=new GameObject(iName);
			source.transform.parent=transform;
			AudioSource audioInst=source.AddComponent<AudioSource>();
			audioInst.enabled=true;
			return audioInst;
		}
	}
}
