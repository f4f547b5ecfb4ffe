/*
 * Fills one row of a ranking list. Reset writes a player's position, name, per-pet counts and
 * score into labels, shows mission progress as a fraction of all missions, and picks a device icon
 * animation from a platform name.
 */
using FrozenFramework ;
using UnityEngine;

public class RankingItem : MonoBehaviour {
	
    public SpriteText _lbl_Position;
    public SpriteText _lbl_Name;
    public SpriteText _lbl_York;
    public SpriteText _lbl_Pug;
    public SpriteText _lbl_Poodle;
    public SpriteText _lbl_Fox;
    public UIProgressBar _pb_Missions;
    public SpriteText _lbl_Score;
    public PackedSprite _ps_Device;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Reset( int position, string playerName, int york, int pug, int poodle, int fox, int missions, int score, string device)
    {
        _lbl_Position.Text = position.ToString() ;
        _lbl_Name.Text = playerName;
        _lbl_York.Text = york.ToString();
        _lbl_Pug.Text = pug.ToString();
        _lbl_Poodle.Text = poodle.ToString();
        _lbl_Fox.Text = fox.ToString();
        // Float division gives the filled fraction; for example, 3 of 12 missions sets 0.25.
        _pb_Missions.Value = (float)missions / (float)GameLogic.MissionManager.TotalMissions ;
        _lbl_Score.Text = score.ToString();

        // Maps platform names to one of four icons. OSX editor, player and dashboard, and iPhone
        // give ios. Windows player and editor, and WP8, give wp. Android gives android. All other
        // names, including OSXWebPlayer and unknown names, give web.
        switch(device)
        {
            case "OSXEditor":
                _ps_Device.PlayAnim("ios");
                break;
            case "OSXPlayer":
                _ps_Device.PlayAnim("ios");
                break;

            case "WindowsPlayer":
                _ps_Device.PlayAnim("wp");
                break;

            case "OSXWebPlayer":
                _ps_Device.PlayAnim("web");
                break;

            case "OSXDashboardPlayer":
                _ps_Device.PlayAnim("ios");
                break;

            case "WindowsWebPlayer":
                _ps_Device.PlayAnim("web");
                break;

            case "WiiPlayer":
                _ps_Device.PlayAnim("web");
                break;

            case "WindowsEditor":
                _ps_Device.PlayAnim("wp");
                break;

            case "IPhonePlayer":
                _ps_Device.PlayAnim("ios");
                break;

            case "XBOX360":
                _ps_Device.PlayAnim("web");
                break;

            case "PS3":
                _ps_Device.PlayAnim("web");
                break;

            case "Android":
                _ps_Device.PlayAnim("android");
                break;

            case "NaCl":
                _ps_Device.PlayAnim("web");
                break;

            case "LinuxPlayer":
                _ps_Device.PlayAnim("web");
                break;

            case "FlashPlayer":
                _ps_Device.PlayAnim("web");
                break;

            case "WP8Player":
                _ps_Device.PlayAnim("wp");
                break;
    
            case "BB10Player":
                _ps_Device.PlayAnim("web");
                break;

            // Unmatched or empty device strings still get an icon.
            default:
                _ps_Device.PlayAnim("web");
                break;

        }
    }
}
