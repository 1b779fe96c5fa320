/*
 * Runs a key-sequence altar ritual: standing in the trigger brightens projectedLight and shows the
 * next key, and leaving clears the text and dims the light unless the ritual is done. Finishing
 * the sequence flags accepted on the Slam components of both Anguish and Chicky, plays successClip
 * and turns the light off.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlterScriptAccept : MonoBehaviour {
	public KeyCode[] ritualSequence;
	Transform LetterPos;
	public Text ritualText;
	public float lightLow = 3.55f;
	public float lightHigh = 8;
	bool summoning;
	/// <summary>
	/// Once true, entering the trigger no longer restarts the ritual, and leaving keeps the light
	/// at zero.
	/// </summary>
	bool summonOver;
	int i;
	int wait;
	public AudioClip failClip;
	public AudioClip successClip;
	public GameObject Player;
	public GameObject Anguish;
	public GameObject Chicky;
	public Light projectedLight;
	
	void Awake()
	{
		ritualText.text = string.Empty;
		projectedLight.intensity = lightLow;
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "Player" && !summonOver)
		{
			summoning = true;
			projectedLight.intensity = lightHigh;
		}
	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.tag == "Player")
		{
			ritualText.text = string.Empty;
			summoning = false;
			if (!summonOver)
				projectedLight.intensity = lightLow;
		}
	}
	
	void Update()
	{
		if (summoning && wait == 0)
		{		
			ritualText.text = ritualSequence[i].ToString();
			
			if(Input.anyKeyDown)
			{
				if (Input.GetKey(ritualSequence[i]))
				{
					if (i + 1 < ritualSequence.Length)
						i++;
					else
					{
						ritualText.text = string.Empty;
						summonOver = true;
						summoning = false;
						// Anguish and Chicky each need a Slam component here; GetComponent returns
						// null without one, and setting accepted then throws.
						Anguish.GetComponent<Slam>().accepted = true;
						Chicky.GetComponent<Slam>().accepted = true;
						AudioSource.PlayClipAtPoint (successClip, transform.position);
						projectedLight.intensity = 0;
					}
				}
				else
				{
					// A wrong key plays failClip and resets progress to the first key, except
					// arrow and shift keys, which are ignored.
					if (!(Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.LeftArrow) 			|| Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.RightArrow) 		|| Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift)))
					{
						AudioSource.PlayClipAtPoint (failClip, transform.position);
						i = 0;
					}
				}
			}
		}
	}
}
