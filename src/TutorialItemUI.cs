/*
 * Displays one tutorial step. Apply shows the child object whose index equals the step's type and
 * writes the step text into the matching label. It then places that object by anchor or local
 * position, lays out the step's sub-images and box, and hides the whole item until the owning
 * TutorialUI activates it. OnNext reports the step number through onNext or onAction depending on
 * the step's action value, so both callbacks must be assigned before the item can be pressed.
 */
using UnityEngine;

public class TutorialItemUI : MonoBehaviour
{
    /// <summary>
    /// Indexed by step type. It needs at least seven entries, because index 6 is toggled for every
    /// step.
    /// </summary>
    [SerializeField] GameObject[] Type;
    [SerializeField] UILabel[] label_Desc;
    [SerializeField] UISprite sprite_box;
    [SerializeField] GameObject[] sprite_icon;
    
    public System.Action<int> onNext = null;
    public System.Action<int> onAction = null;
	
	private TutorialStepData data;
	
	public GameObject		currentType;
	public UILabel			currentLabel;
	
	/// <summary>
	/// If no index matches the step type, currentType keeps whatever it held before, and
	/// SetPosition moves that object.
	/// </summary>
	public void Apply(TutorialStepData _data, TutorialUI parent)
	{
        data = _data;
		for(int i =0; i<Type.Length; i++)
		{
			if(data.type == i)
			{
				Type[i].SetActive(true);
				currentType = Type[i];
			}
			else
			{
				Type[i].SetActive(false);
			}
			
			if(data.type == i && label_Desc.Length > i)
			{
				UIUtil.SetLabel(label_Desc[i], data.nString);
				currentLabel = label_Desc[i];   
			}
            // Type 4 also shows the extra object at index 6 and writes the text into label 3, so
            // label_Desc needs four entries for such steps. This check repeats on every pass of
            // the loop with the same outcome.
            if (data.type == 4)
            {
                Type[6].SetActive(true);
                UIUtil.SetLabel(label_Desc[3], data.nString);
            }
            else
            {
                Type[6].SetActive(false);
            }
        }
		SetPosition(currentType, _data, parent, data.typePosX, data.typePosY);
        SetSubImage(_data, parent);
		
		gameObject.SetActive(false);
	}

    /// <summary>
    /// An action value of 0 means a plain advance through onNext; any other value hands the step
    /// number to onAction instead. The click sound plays after the callback.
    /// </summary>
    public void OnNext()
    {
        if (data.action == 0)
        {
            onNext(data.Number);
        }
        else
        {
            onAction(data.Number);
        }
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }


	/// <summary>
	/// An anchor of -1 clears anchoring and sets the local position. Otherwise anchor % 2 gives the
	/// horizontal side and anchor / 2 the vertical side, each 0 or 1 for anchors 0 to 3. For
	/// example, anchor 3 ties the widget to the parent's right and top, with offsets posx and posx
	/// + width so its size is kept. An object without a UIWidget always gets the plain local
	/// position.
	/// </summary>
	private void SetPosition(GameObject go, TutorialStepData _data, TutorialUI parent, int posx, int posy)
	{
        UIWidget widget = go.GetComponent<UIWidget>();
        if(widget != null)
        {
            if(data.anchor != -1)
            {
                widget.SetAnchor(parent.gameObject, data.anchor %2, posx, data.anchor /2, posy , data.anchor % 2, posx + widget.width, data.anchor / 2, posy + widget.height);
                return;
            }
            else
                widget.SetAnchor((Transform)null);
        }
        go.transform.localPosition = new Vector3(posx, posy);
	}

    /// <summary>
    /// Hides every icon and the box first, so nothing from an earlier layout stays visible. For
    /// each entry, -1 is skipped, and 4 places and sizes the single box. 5 sets the sprite name and
    /// stops its position tween. Any other value rotates the icon by value times 90 degrees, so 1
    /// gives 90 and 3 gives 270, with the tween running. Only entry 0 goes through SetPosition and
    /// can be anchored; later entries take plain local positions.
    /// </summary>
    private void SetSubImage(TutorialStepData _data, TutorialUI parent)
    {
        for (int i = 0; i < sprite_icon.Length; i++)
        {
            sprite_icon[i].gameObject.SetActive(false);
        }
        sprite_box.gameObject.SetActive(false);
        for (int i = 0; i < data.imageType.Length; i++)
        {
            if (data.imageType[i] != -1)
            {
                if (data.imageType[i] == 4)
                {
                    sprite_box.gameObject.SetActive(true);
                    sprite_box.transform.localPosition = new Vector3(data.imagePosX[i], data.imagePosY[i]);
                    sprite_box.width = data.imagewidth;
                    sprite_box.height = data.imageHeight;
                }
                else
                {
                    if (data.imageType[i] == 5)
                    {
                        sprite_icon[i].transform.gameObject.GetComponentInChildren<UISprite>().spriteName = data.spriteName;
                        sprite_icon[i].transform.gameObject.GetComponentInChildren<UISprite>().MakePixelPerfect();
                        sprite_icon[i].transform.gameObject.GetComponentInChildren<UISprite>().GetComponent<TweenPosition>().enabled = false;
                    }
                    else
                    {
                        sprite_icon[i].transform.localEulerAngles = new Vector3(0, 0, data.imageType[i] * 90);
                        sprite_icon[i].transform.gameObject.GetComponentInChildren<UISprite>().GetComponent<TweenPosition>().enabled = true;

                    }
                    if (i == 0)
                    {
                        SetPosition(sprite_icon[i].gameObject, _data, parent, data.imagePosX[i], data.imagePosY[i]);
                    }
                    else
                    {
                        sprite_icon[i].transform.localPosition = new Vector3(data.imagePosX[i], data.imagePosY[i]);
                    }

                }
            }
        }


    }


}
