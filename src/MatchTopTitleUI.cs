/*
 * Controls a screen's top title bar. It has a main title with an optional color swatch and two
 * alternative subtitle panels: plain left/right text, or away/home team names with nation flags.
 * Callers describe the bar with TitleInfo, MainInfo, NormalInfo and MatchInfo values. A panel
 * whose info is inactive is hidden, and each public subtitle setter hides the other panel by
 * passing a default, inactive struct.
 */
using UnityEngine;
using Unit;

public class MatchTopTitleUI : UIBase
{
	#region Editor Info

	public struct TitleInfo
	{
		public MainInfo		mainInfo;

		public NormalInfo	normalInfo;
		public MatchInfo	matchInfo;

		/// <summary>
		/// The subtitle type not given is filled with a default struct whose active flag is false,
		/// so ApplyTitle hides that panel.
		/// </summary>
		public TitleInfo(MainInfo mainInfo, NormalInfo subInfo)
		{
			this.mainInfo	= mainInfo;

			this.normalInfo = subInfo;
			this.matchInfo	= new MatchInfo();
		}

		public TitleInfo(MainInfo mainInfo, MatchInfo subInfo)
		{
			this.mainInfo	= mainInfo;

			this.normalInfo	= new NormalInfo();
			this.matchInfo	= subInfo;
		}
	}

	public struct MainInfo
	{
		public string	title;
		public UIColor	color;

		public MainInfo(string title, UIColor color = null)
		{
			this.title	= title;
			this.color	= color;
		}

		/// <summary>
		/// The main title is shown only when the title text is neither null nor empty.
		/// </summary>
		public bool	active { get { return false == string.IsNullOrEmpty(title); } }
	}

	public struct NormalInfo
	{
		public bool		active;
		public string	leftInfo;
		public string	rightInfo;

		public NormalInfo(bool active, string left, string right)
		{
			this.active		= active;
			this.leftInfo	= left;
			this.rightInfo	= right;
		}
	}

	public struct MatchInfo
	{
		public bool		active;
		public string	awayName;
		public int		awayFlag;
		public string	homeName;
		public int		homeFlag;

		public MatchInfo(bool active, string awayName, int awayFlag, string homeName, int homeFlag)
		{
			this.active		= active;
			this.awayName	= awayName;
			this.awayFlag	= awayFlag;
			this.homeName	= homeName;
			this.homeFlag	= homeFlag;
		}
	}

	#endregion Editor Info

	#region Editor

	[SerializeField] private	MainTitle		mainTitle;
	[SerializeField] private	NormalSubTitle	normalSubTitle;
	[SerializeField] private	MatchSubTitle	matchSubTitle;

	[System.Serializable]
	struct MainTitle
	{
		public	GameObject	root;

		public	UILabel		label_Title;
		public	UISprite	sprite_Color;
	}

	[System.Serializable]
	struct NormalSubTitle
	{
		public	GameObject	root;

		public	UILabel		label_left;
		public	UILabel		label_right;
	}

	[System.Serializable]
	struct MatchSubTitle
	{
		public	GameObject	root;

		public	TeamInfoUI	awayTeam;
		public	TeamInfoUI	homeTeam;
	}

	#endregion Editor

	#region Public

	public void ApplyTitle(TitleInfo info)
	{
		// The struct fields are passed by ref, so each apply method works on the stored field and
		// not on a copy.
		ApplyMainTitle(ref mainTitle, info.mainInfo);
		ApplySubTitle(ref normalSubTitle, info.normalInfo);
		ApplySubTitle(ref matchSubTitle, info.matchInfo);
	}

	public void ApplyMainTitle(MainInfo info)
	{
		ApplyMainTitle(ref mainTitle, info);
	}

	public void ApplyMainTitle(string title, UIColor color = null)
	{
		ApplyMainTitle(new MainInfo(title, color));
	}

	void	ApplyMainTitle(ref MainTitle obj, MainInfo info)
	{
		if (false == info.active)
		{
			UIUtil.SetActive(obj.root, false);
		}
		else
		{
			UIUtil.SetActive(obj.root, true);

			UIUtil.SetLabel(obj.label_Title, info.title);

			// A null color hides the swatch; otherwise the swatch is shown and tinted.
			if (null == info.color)
				UIUtil.SetActive(obj.sprite_Color, false);
			else
			{
				UIUtil.SetActive(obj.sprite_Color, true);
				UIUtil.SetColor(obj.sprite_Color, info.color);
			}
		}
	}

	public void ApplySubTitle(NormalInfo info)
	{
		ApplySubTitle(ref normalSubTitle, info);
		// A default MatchInfo is inactive, so showing the plain subtitle always hides the match
		// panel.
		ApplySubTitle(ref matchSubTitle, new MatchInfo());
	}

	public void ApplySubTitle(string left, string right)
	{
		ApplySubTitle(new NormalInfo(true, left, right));
	}

	void	ApplySubTitle(ref NormalSubTitle obj, NormalInfo info)
	{
		if (false == info.active)
		{
			UIUtil.SetActive(obj.root, false);
		}
		else
		{
			UIUtil.SetActive(obj.root, true);

			UIUtil.SetLabel(obj.label_left, info.leftInfo);
			UIUtil.SetLabel(obj.label_right, info.rightInfo);
		}
	}

	public void ApplySubTitle(MatchInfo info)
	{
		ApplySubTitle(ref matchSubTitle, info);
		// A default NormalInfo is inactive, so showing the match subtitle always hides the plain
		// panel.
		ApplySubTitle(ref normalSubTitle, new NormalInfo());
	}

	public void ApplySubTitle(string awayName, int awayFlag, string homeName, int homeFlag)
	{
		ApplySubTitle(new MatchInfo(true, awayName, awayFlag, homeName, homeFlag));
	}

	void	ApplySubTitle(ref MatchSubTitle obj, MatchInfo info)
	{
		if (false == info.active)
		{
			UIUtil.SetActive(obj.root, false);
		}
		else
		{
			UIUtil.SetActive(obj.root, true);

			// Away
			SetMatchTeam(obj.awayTeam, info.awayName, info.awayFlag);

			// Home
			SetMatchTeam(obj.homeTeam, info.homeName, info.homeFlag);
		}
	}

	void	SetMatchTeam(TeamInfoUI uiTeam, string name, int flag)
	{
		// A team widget not assigned is skipped, so the other team still gets its name and flag.
		if (null != uiTeam)
		{
			uiTeam.SetUserName(name);
			uiTeam.SetUserNation(flag, true);
		}
	}

	#endregion Public
}
