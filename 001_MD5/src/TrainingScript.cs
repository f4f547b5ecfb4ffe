/*
 * Keeps the training screen's progress bars in step with the selected pet. Each time the object is
 * enabled, the next Update resets the four trick bars, reloads them from the pet and re-adds the
 * scroll items one per frame. On every other frame only bars whose value differs are written, and
 * the obedience bar and icon are refreshed.
 */
using UnityEngine;
using System.Collections;

public class TrainingScript : MonoBehaviour
{
	private UIScrollList _scroll;
	public UIListItemContainer[] _scrollItems;
	private UIProgressBar _pbSit;
	private UIProgressBar _pbPlayDead;
	private UIProgressBar _pbLayDown;
	private UIProgressBar _pbGiveFive;
	private bool _fixScroll;
	private UIProgressBar _obedienceBar;
	private PackedSprite _obedienceIcon;

	private UIScrollList Scroll
	{
		get
		{
			// Found lazily by name under the parent, so it is available before Start runs.
			if(_scroll==null)
				_scroll=transform.parent.FindChild("sl_Scroll").GetComponent<UIScrollList>();
			return _scroll;
		}
	}
	
	private void Start()
	{
		Transform scrollTransform=this.Scroll.transform;
		// Controls are located by fixed child names. If a child is missing, FindChild returns null
		// and the chained call throws.
		this._obedienceBar=scrollTransform.FindChild("li_Obedience").FindChild("Adjust").FindChild("ps_Panel").FindChild("pb_Bar").GetComponent<UIProgressBar>();
		this._obedienceIcon=scrollTransform.FindChild("li_Obedience").FindChild("Adjust").FindChild("ps_Panel").FindChild("ps_Icon").GetComponent<PackedSprite>();
		this._pbSit=scrollTransform.FindChild("li_Sit").FindChild("btn").FindChild("pb_Bar").GetComponent<UIProgressBar>();
		this._pbPlayDead=scrollTransform.FindChild("li_PlayDead").FindChild("btn").FindChild("pb_Bar").GetComponent<UIProgressBar>();
		this._pbLayDown=scrollTransform.FindChild("li_LayDown").FindChild("btn").FindChild("pb_Bar").GetComponent<UIProgressBar>();
		this._pbGiveFive=scrollTransform.FindChild("li_GiveFive").FindChild("btn").FindChild("pb_Bar").GetComponent<UIProgressBar>();
	}
	void OnEnable()
	{
		// Defers the full rebuild to the next Update.
		_fixScroll=true;
	}
	void Update()
	{
		if(this._fixScroll)
		{
			this._fixScroll=false;
			// Moves the scroll position by a small amount and back. This leaves it unchanged but
			// passes through the setter twice.
			this.Scroll.ScrollPosition+=0.01f;
			this.Scroll.ScrollPosition-=0.01f;
			
			this._pbSit.Value=0;
			this._pbPlayDead.Value=0;
			this._pbLayDown.Value=0;
			this._pbGiveFive.Value=0;
			
			// GameLogic.Instance must exist here; a missing selected pet is handled by leaving all
			// bars at 0.
			Pet pet=GameLogic.Instance.SelectedPet;
			if(pet!=null)
			{
				this._pbSit.Value=pet.Train[TrainType.Sit].Percent;
				this._pbPlayDead.Value=pet.Train[TrainType.PlayDead].Percent;
				this._pbLayDown.Value=pet.Train[TrainType.LayDown].Percent;
				this._pbGiveFive.Value=pet.Train[TrainType.GiveFive].Percent;
			}
			StartCoroutine(FillItems());				
		}
		else
		{
			Pet pet=GameLogic.Instance.SelectedPet;
			if(pet!=null)
			{
				float tmpValue;
				tmpValue=pet.Train[TrainType.Sit].Percent;
				// Each bar is assigned only when its value changed, rather than on every frame.
				if(this._pbSit.Value!=tmpValue)
					this._pbSit.Value=tmpValue;					
				
				tmpValue=pet.Train[TrainType.PlayDead].Percent;
				if(this._pbPlayDead.Value!=tmpValue)
					this._pbPlayDead.Value=tmpValue;					
				
				tmpValue=pet.Train[TrainType.LayDown].Percent;
				if(this._pbLayDown.Value!=tmpValue)
					this._pbLayDown.Value=tmpValue;					
				
				tmpValue=pet.Train[TrainType.GiveFive].Percent;
				if(this._pbGiveFive.Value!=tmpValue)
					this._pbGiveFive.Value=tmpValue;					

				RefreshAttribute(pet,AttributeType.Obedience,this._obedienceBar,this._obedienceIcon);
			}
		}
	}
		
	IEnumerator FillItems()
	{
		// The list is emptied and the inspector-assigned items are re-added, one per frame.
		Scroll.ClearList(false);
		foreach(var go in _scrollItems)
		{
			this.Scroll.AddItem(go);
			yield return null;
		}
	}

	void RefreshAttribute(Pet pet,AttributeType attributeType,UIProgressBar bar,PackedSprite icon)
	{
		// An attribute is locked while its required level exceeds the highest pet level. A locked
		// bar reads full, and the icon's "locked" animation is restarted only if it is not already
		// playing.
		bool isLocked=Constants.AttributeRequiredLevel[attributeType]>GameLogic.Instance.MaxPetLevel;
		float value;
		if(isLocked)
		{
			value=1;
			if(!icon.IsAnimating()||icon.GetCurAnim().name!="locked")
				icon.PlayAnim("locked");
		}
		else
		{
			value=pet.AttributeManager[attributeType].Value;
			// Once unlocked, the icon returns to its static frame whenever an animation is set.
			if(icon.GetCurAnim()!=null)
				icon.RevertToStatic();
		}
		if(bar.Value!=value)
			bar.Value=value;
	}
}
