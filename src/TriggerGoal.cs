/*
 * A goal post that pulses its background sprites between palette colours. On first contact with
 * the head, or with a body part connected to the head, it switches to the activated colours,
 * counts a goal with GameMaster, starts its particles and plays a sound. All colours are read from
 * ColorPalette.CP in Start, so the palette must exist by then. IsActivated makes each post count
 * only once.
 */
using UnityEngine;

public class TriggerGoal : MonoBehaviour {

	public tk2dSprite[] MainSprites;
	public tk2dSprite[] BGSprites;

	private Color MainColor;
	private Color BGColor;

	private Color ActivatedColor;
	private Color ActivatedBGColor;

	private Color TintColor;
	private Color ActivatedTintColor;

	private bool IsActivated;

	public ParticleSystem GoalScoredParticles;
	private Color LerpedColor;
	// Use this for initialization
	void Start () {
		GoalScoredParticles.gameObject.SetActive(false);
		MainColor = ColorPalette.CP.GoalObjectMainColor;
		BGColor   = ColorPalette.CP.GoalObjectBGColor;

		ActivatedColor   = ColorPalette.CP.GoalObjectActiveColor;
		ActivatedBGColor = ColorPalette.CP.GoalObjectActiveBGColor;

		TintColor 		 = ColorPalette.CP.GoalObjectTintColor;
		ActivatedTintColor = ColorPalette.CP.GoalObjectActivatedTintColor;
		
		for (int i = 0; i < MainSprites.Length; i++)
		{
			// Only the palette's RGB is applied here, so each main sprite keeps its own alpha.
			MainSprites[i].color = new Color(MainColor.r, MainColor.g,MainColor.b,MainSprites[i].color.a); 
		}
		
		for (int i = 0; i < BGSprites.Length; i++)
		{
			BGSprites[i].color = BGColor; 
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (IsActivated)
		{
			// Sin is mapped from [-1, 1] to [0, 1]. At rate 20 one cycle takes 2π/20 ≈ 0.31 s,
			// against about 1.26 s for the idle pulse at rate 5. Time.time follows Time.timeScale.
			float t = (Mathf.Sin(Time.time*20)+1)/2;
			LerpedColor = Color.Lerp(ActivatedTintColor, ActivatedBGColor, t);
			for (int i = 0; i < BGSprites.Length; i++)
			{
				BGSprites[i].color = LerpedColor; 
			}
		}

		else
		{
			float t = ((Mathf.Sin(Time.time*5))+1)/2;
			LerpedColor = Color.Lerp(TintColor, BGColor, t);

			for (int i = 0; i < BGSprites.Length; i++)
			{
				// The idle pulse only recolours sprites whose alpha is exactly 1, and any other
				// sprite keeps its colour.
				if (BGSprites[i].color.a == 1)
					BGSprites[i].color = LerpedColor; 
			}
		}	
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Head" && !IsActivated)
		{
			GameMaster.GM.AddGoalInLevel();

			for (int i = 0; i < MainSprites.Length; i++)
			{
				MainSprites[i].color = new Color(ActivatedColor.r, ActivatedColor.g,ActivatedColor.b,MainSprites[i].color.a); 
			}

			for (int i = 0; i < BGSprites.Length; i++)
			{
				BGSprites[i].color = ActivatedBGColor; 
			}

			GoalScoredParticles.gameObject.SetActive(true);
			GoalScoredParticles.enableEmission = true;
			IsActivated = true;

			AudioController.AC.PlayHitThePostSound();
		}

		// Body parts count only when CharacterPart reports them connected to the head. If the Head
		// branch already ran in this call, IsActivated stops this one.
		if (other.gameObject.tag == "Player" && !IsActivated && other.gameObject.GetComponent<CharacterPart>()!= null && 
		    other.gameObject.GetComponent<CharacterPart>().GetConnectedToHead())
		{
			GameMaster.GM.AddGoalInLevel();
			for (int i = 0; i < MainSprites.Length; i++)
			{
				MainSprites[i].color = new Color(ActivatedColor.r, ActivatedColor.g,ActivatedColor.b,MainSprites[i].color.a); 
			}

			for (int i = 0; i < BGSprites.Length; i++)
			{
				BGSprites[i].color = ActivatedBGColor; 
			}

			GoalScoredParticles.gameObject.SetActive(true);
			GoalScoredParticles.enableEmission = true;
			IsActivated = true;

			AudioController.AC.PlayHitThePostSound();
		}
	}
}
