/*
 * Shows a rarity value as a row of stars and keeps the stars visible in step with their
 * background. RarityStarsHelper stores the value; if no RarityStarsBehaviour was assigned, it
 * spawns the RarityStars prefab in Start, fits it to BackGroundObj and copies the alpha across.
 * RarityStarsBehaviour decides which star sprites show for a value. RarityStarsSubHelper sits on
 * the background and switches the stars on and off with it. BackGroundObj needs to be set before
 * Start for the placement to apply.
 */
using UnityEngine;
using System.Collections.Generic;

public class RarityStarsBehaviour : MonoBehaviour
{
	public List<UISprite> m_SmallStars = null;
	public UISprite m_BigStar = null;

	/// <summary>
	/// Built on first Alpha access and never rebuilt afterwards; it includes inactive child
	/// widgets.
	/// </summary>
	private List<UIWidget> m_Widgets = null;
	
	void ConstructWidgetList()
	{
		m_Widgets = new List<UIWidget>(GetComponentsInChildren<UIWidget>(true));
	}

	public float Alpha
	{
		get
		{
			if(m_Widgets == null)
				ConstructWidgetList();

			// The first widget's alpha stands for the alpha of the whole group.
			return m_Widgets[0].alpha;
		}
		set
		{
			if(m_Widgets == null)
				ConstructWidgetList();

			foreach(UIWidget widget in m_Widgets)
			{
				widget.alpha = value;
			}
		}
	}
	
	private int m_Value = 0;
	public int Value
	{ 
		get
		{
			return m_Value;
		}
		set
		{
			// Because m_Value starts at zero, assigning 0 first changes nothing, and the stars
			// keep the prefab's look.
			if(m_Value == value)
				return;

			m_Value = value;
			
			// Below 5, one silver star shows per point, so 3 shows stars 0-2. From 5 up, the big
			// star appears, the first small star is hidden and gold stars count the excess: 6
			// shows only star 1, and 5 shows none.
			if(value < 5) {
				m_BigStar.gameObject.SetActive(false);

				for(int i = 0; i < m_SmallStars.Count; i++) {
					m_SmallStars[i].spriteName = "thumb_star_silver_s";
					m_SmallStars[i].gameObject.SetActive(i < value);
				}
			}
			else {
				m_BigStar.gameObject.SetActive(true);
				m_SmallStars[0].gameObject.SetActive(false);

				for(int i = 1; i < m_SmallStars.Count; i++) {
					m_SmallStars[i].spriteName = "thumb_star_gold_s";
					m_SmallStars[i].gameObject.SetActive(i < value - 4);
				}
			}
		}
	}
}

public class RarityStarsHelper : MonoBehaviour
{
	public RarityStarsBehaviour m_Stars;
	int m_Value = 0;

	public int Value
	{
		get { return m_Stars == null ? m_Value : m_Stars.Value; }
		set { 
			m_Value = value;
		
			if(m_Stars != null) {
				m_Stars.Value = value;
			}
		}
	}

	public GameObject BackGroundObj{ get; set; }

	public RarityStarsBehaviour Stars{ get { return m_Stars; } }

	void Start ()
	{
		if(m_Stars == null)
		{
			GameObject prefab = Instantiate(Resources.Load("Prefab/RarityStars")) as GameObject;
			prefab.name = "RarityStars";
			Transform t = prefab.transform;
			t.parent = gameObject.transform;

			Transform backGroundXform = BackGroundObj == null ? null : BackGroundObj.transform;
			if(backGroundXform != null)
			{
				Vector3 backSize = backGroundXform.localScale;
				// The stars scale with the background: a background scaled 208 gives a factor of
				// 2. They are offset 0.01 toward negative z from the background.
				t.localScale = new Vector3(backSize.x/104.0f, backSize.y/104.0f,1.0f);

				Vector3 backPos = backGroundXform.localPosition;
				t.localPosition = new Vector3(backPos.x,backPos.y,backPos.z - 0.01f);

				if(BackGroundObj.GetComponent<RarityStarsSubHelper>() == null)
					BackGroundObj.AddComponent<RarityStarsSubHelper>().RarityStarsObj = prefab;
			}
			else
			{
				t.localScale = Vector3.one;
				t.localPosition = new Vector3(0,0,-0.01f);
			}

			m_Stars = t.GetComponent<RarityStarsBehaviour>();
			// Applies any value that was assigned before the prefab existed.
			m_Stars.Value = m_Value;

			if(BackGroundObj != null)
			{
				UIWidget widget = BackGroundObj.GetComponent<UIWidget>();
				if(widget != null)
				{
					m_Stars.Alpha = widget.alpha; 
				}
			}

			// An alpha group on this object overrides the background's alpha. It then refreshes
			// its widget list now that the star widgets exist.
			TweenAlphaGroup g = this.gameObject.GetComponent<TweenAlphaGroup>();
			if(g != null)
			{
				m_Stars.Alpha = g.alpha;
				g.RefreshWidgetList();
			}
		}
	}
}

public class RarityStarsSubHelper : MonoBehaviour
{
	public GameObject m_RarityStarsObj;

	public GameObject RarityStarsObj
	{
		get
		{
			return m_RarityStarsObj;
		}
		set
		{
			m_RarityStarsObj = value;
		
			if(m_RarityStarsObj != null)
			{
				// Matches the stars' active state to this object's state at the moment of
				// assignment.
				m_RarityStarsObj.SetActive(gameObject.activeSelf);
			}
		}
	}

	void OnEnable()
	{
		if(RarityStarsObj != null)
		{
			RarityStarsObj.SetActive(true);
		}
	}

	void OnDisable()
	{
		if(RarityStarsObj != null)
		{
			RarityStarsObj.SetActive(false);
		}
	}
}
