using System;
using FrozenFramework;
using UnityEngine;

public class PanelsScript : MonoBehaviour
{
    #region Variables

    private UIPanelManager _panelManager;

    private UIRadioBtn _bn_Attribute;
    private UIRadioBtn _bn_Edit;
    private UIRadioBtn _bn_Gift;
    private UIRadioBtn _bn_Mission;
    private UIRadioBtn _bn_PetShop;
    private UIRadioBtn _bn_Training;

    private PackedSprite _ps_AttributeAlert;
    private PackedSprite _ps_EditAlert;
    private PackedSprite _ps_GiftAlert;
    private PackedSprite _ps_MissionAlert;
    private PackedSprite _ps_PetShopAlert;
    private PackedSprite _ps_TrainingAlert;

    private Boolean _firstCheck = true;

    #endregion

    // Use this for initialization
    void Start()
    {
        GameLogic.PanelsScript = this;

        _panelManager = GameObject.Find("pm_Left").GetComponent<UIPanelManager>();

        _bn_Attribute = transform.parent.FindChild("bn_Attribute").GetComponent<UIRadioBtn>();
        _bn_Edit = transform.parent.FindChild("bn_Edit").GetComponent<UIRadioBtn>();
        _bn_Gift = transform.parent.FindChild("bn_Gift").GetComponent<UIRadioBtn>();
        _bn_Mission = transform.parent.FindChild("bn_Mission").GetComponent<UIRadioBtn>();
        _bn_PetShop = transform.parent.FindChild("bn_PetShop").GetComponent<UIRadioBtn>();
        _bn_Training = transform.parent.FindChild("bn_Training").GetComponent<UIRadioBtn>();

        _ps_AttributeAlert = _bn_Attribute.transform.FindChild("ps_Alert").GetComponent<PackedSprite>();
        _ps_EditAlert = _bn_Edit.transform.FindChild("ps_Alert").GetComponent<PackedSprite>();
        _ps_GiftAlert = _bn_Gift.transform.FindChild("ps_Alert").GetComponent<PackedSprite>();
        _ps_MissionAlert = _bn_Mission.transform.FindChild("ps_Alert").GetComponent<PackedSprite>();
        _ps_PetShopAlert = _bn_PetShop.transform.FindChild("ps_Alert").GetComponent<PackedSprite>();
        _ps_TrainingAlert = _bn_Training.transform.FindChild("ps_Alert").GetComponent<PackedSprite>();

        _ps_AttributeAlert.gameObject.SetActive(false);
        _ps_EditAlert.gameObject.SetActive(false);
        _ps_GiftAlert.gameObject.SetActive(false);
        _ps_MissionAlert.gameObject.SetActive(false);
        _ps_PetShopAlert.gameObject.SetActive(false);
        _ps_TrainingAlert.gameObject.SetActive(false);
    }

    public void Update()
    {
        if (_firstCheck)
        {
            if (GameLogic.Instance.Pets.Count == 0 && GameLogic.Instance.Paws == 0)
            {
                if (_bn_Attribute.gameObject.activeInHierarchy)
                    _bn_Attribute.gameObject.SetActive(false);
                if (_bn_Edit.gameObject.activeInHierarchy)
                    _bn_Edit.gameObject.SetActive(false);
                if (_bn_Gift.gameObject.activeInHierarchy)
                    _bn_Gift.gameObject.SetActive(false);
                if (_bn_Mission.gameObject.activeInHierarchy)
                    _bn_Mission.gameObject.SetActive(false);
                if (_bn_Training.gameObject.activeInHierarchy)
                    _bn_Training.gameObject.SetActive(false);
            }
            else
            {
                _firstCheck = false;

                if (!_bn_Attribute.gameObject.activeInHierarchy)
                {
                    _bn_Attribute.gameObject.SetActive(true);

                    ShowAttributeAlert(false);
                }
                if (!_bn_Edit.gameObject.activeInHierarchy)
                {
                    _bn_Edit.gameObject.SetActive(true);

                    ShowConstructAlert(false);
                }
                if (!_bn_Gift.gameObject.activeInHierarchy)
                {
                    _bn_Gift.gameObject.SetActive(true);

                    ShowGiftAlert(false);
                }
                if (!_bn_Mission.gameObject.activeInHierarchy)
                {
                    _bn_Mission.gameObject.SetActive(true);

                    ShowMissionAlert(false);
                }
                if (!_bn_Training.gameObject.activeInHierarchy)
                {
                    _bn_Training.gameObject.SetActive(true);

                    ShowTrainingAlert(false);
                }
            }
        }
    }

    #region Alert Icons on Menu Buttons

    public void ShowAttributeAlert(Boolean active)
    {
        _ps_AttributeAlert.gameObject.SetActive(active);
    }

    public void ShowConstructAlert(Boolean active)
    {
        _ps_EditAlert.gameObject.SetActive(active);
    }

    public void ShowGiftAlert(Boolean active)
    {
        _ps_GiftAlert.gameObject.SetActive(active);
    }

    public void ShowMissionAlert(Boolean active)
    {
        if (active && _panelManager.CurrentPanel.name == "p_Mission")
        {
            _panelManager.BringIn("p_NotPanel", UIPanelManager.MENU_DIRECTION.Backwards);
            _panelManager.BringIn("p_Mission", UIPanelManager.MENU_DIRECTION.Forwards);
        }
        else
            _ps_MissionAlert.gameObject.SetActive(active);
    }

    public Boolean HasMissionAlert
    {
        get { return _ps_MissionAlert.gameObject.activeInHierarchy; }
    }

    public void ShowPetShopAlert(Boolean active)
    {
        _ps_PetShopAlert.gameObject.SetActive(active);
    }

    public void ShowTrainingAlert(Boolean active)
    {
        _ps_TrainingAlert.gameObject.SetActive(active);
    }

    #endregion

    public void ForceFalse()
    {
        _bn_Attribute.Value = false;
        _bn_Edit.Value = false;
        _bn_Gift.Value = false;
        _bn_Mission.Value = false;
        _bn_PetShop.Value = false;
        _bn_Training.Value = false;

        _panelManager.BringIn("p_NotPanel", UIPanelManager.MENU_DIRECTION.Forwards);
    }

    public void OpenAttribute()
    {
        // playe le son du bouton
        GameLogic.SoundManager.Button_FX.PlayFX();
        // cache le message pour insérer des objets
        GameLogic.Instance.DisableTipToInsert();
        // remet en place l'objet en cours de déplacement
        GameLogic.Instance.CancelMoving();

        if (_panelManager.CurrentPanel.name == "p_Attribute" || GameLogic.Instance.SelectedPet == null)
        {
            _bn_Attribute.Value = false;
            _panelManager.BringIn("p_NotPanel", UIPanelManager.MENU_DIRECTION.Forwards);
        }
        else
        {
            _bn_Attribute.Value = true;
            // force de sélectionner un pet à l'ouverture du menu
            GameLogic.Instance.SelectedNothing = false;
            // déselectionne l'objet en cours
            GameLogic.Instance.SelectedEO.Deselect();
            // ouvre le menu des attributs
            _panelManager.BringIn("p_Attribute", UIPanelManager.MENU_DIRECTION.Forwards);

            GameManager.LogPageView("Attribute");
        }
    }

    public void OpenConstruct()
    {
        // playe le son du bouton
        GameLogic.SoundManager.Button_FX.PlayFX();
        // cache le message pour insérer des objets
        GameLogic.Instance.DisableTipToInsert();
        // remet en place l'objet en cours de déplacement
        GameLogic.Instance.CancelMoving();

        if (_panelManager.CurrentPanel.name == "p_Construct")
        {
            _bn_Edit.Value = false;
            _panelManager.BringIn("p_NotPanel", UIPanelManager.MENU_DIRECTION.Forwards);
        }
        else
        {
            _bn_Edit.Value = true;
            // force de sélectionner l'environnement à l'ouverture du menu
            GameLogic.Instance.SelectedNothing = true;
            // déselectionne l'objet en cours
            GameLogic.Instance.SelectedEO.Deselect();
            // ouvre le menu pour construire
            _panelManager.BringIn("p_Construct", UIPanelManager.MENU_DIRECTION.Forwards);

            GameManager.LogPageView("Construct");
        }
    }

    public String CurrentPanelName
    {
        get { return _panelManager.CurrentPanel.name; }
    }

    public void OpenEdit()
    {
        var selectedEO = GameLogic.Instance.SelectedEO;
        if (selectedEO != null)
        {
            var eo = selectedEO.EO;
            if (eo != null
                && eo.CanDelete == false
                && eo.CanDelete == false
                && eo.CanMove == false)
            {
                ForceFalse();
                return;
            }
        }

        // cache le message pour insérer des objets
        GameLogic.Instance.DisableTipToInsert();
        // remet en place l'objet en cours de déplacement
        GameLogic.Instance.CancelMoving();

        _bn_Attribute.Value = false;
        _bn_Edit.Value = false;
        _bn_Gift.Value = false;
        _bn_Mission.Value = false;
        _bn_PetShop.Value = false;
        _bn_Training.Value = false;

        // ouvre le menu edit
        GameLogic.EditScript.Open();

        GameManager.LogPageView("Edit");
    }

    public void OpenGift()
    {
        // playe le son du bouton
        GameLogic.SoundManager.Button_FX.PlayFX();
        // cache le message pour insérer des objets
        GameLogic.Instance.DisableTipToInsert();
        // remet en place l'objet en cours de déplacement
        GameLogic.Instance.CancelMoving();

        if (_panelManager.CurrentPanel.name == "p_Gift" || GameLogic.Instance.SelectedPet == null)
        {
            _bn_Gift.Value = false;
            _panelManager.BringIn("p_NotPanel", UIPanelManager.MENU_DIRECTION.Forwards);
        }
        else
        {
            _bn_Gift.Value = true;
            // force de sélectionner un pet à l'ouverture du menu
            GameLogic.Instance.SelectedNothing = false;
            // déselectionne l'objet en cours
            GameLogic.Instance.SelectedEO.Deselect();
            // ouvre le menu des cadeaux
            _panelManager.BringIn("p_Gift", UIPanelManager.MENU_DIRECTION.Forwards);

            GameManager.LogPageView("Gift");
        }
    }

    public void OpenMission()
    {
        // playe le son du bouton
        GameLogic.SoundManager.Button_FX.PlayFX();
        // cache le message pour insérer des objets
        GameLogic.Instance.DisableTipToInsert();
        // remet en place l'objet en cours de déplacement
        GameLogic.Instance.CancelMoving();

        if (_panelManager.CurrentPanel.name == "p_Mission")
        {
            _bn_Mission.Value = false;
            _panelManager.BringIn("p_NotPanel", UIPanelManager.MENU_DIRECTION.Forwards);
        }
        else
        {
            _bn_Mission.Value = true;
            // ouvre le menu des missions
            _panelManager.BringIn("p_Mission", UIPanelManager.MENU_DIRECTION.Forwards);

            GameManager.LogPageView("Mission");
        }
    }

    public void OpenPetShop()
    {
        // playe le son du bouton
        GameLogic.SoundManager.Button_FX.PlayFX();
        // cache le message pour insérer des objets
        GameLogic.Instance.DisableTipToInsert();
        // remet en place l'objet en cours de déplacement
        GameLogic.Instance.CancelMoving();

        if (_panelManager.CurrentPanel.name == "p_PetShop")
        {
            _bn_PetShop.Value = false;
            _panelManager.BringIn("p_NotPanel", UIPanelManager.MENU_DIRECTION.Forwards);
        }
        else
        {
            _bn_PetShop.Value = true;

            // déselectionne l'objet
            GameLogic.Instance.SelectedEO.Deselect();
            // force de sélectionner du vide pour le petshop
            GameLogic.Instance.SelectedNothing = true;
            // ouvre le petshop
            _panelManager.BringIn("p_PetShop", UIPanelManager.MENU_DIRECTION.Forwards);

            GameManager.LogPageView("PetShop");
        }
    }

    public void OpenTraining()
    {
        // déselectionne l'objet
        GameLogic.Instance.SelectedEO.Deselect();
        // playe le son du bouton
        GameLogic.SoundManager.Button_FX.PlayFX();
        // cache le message pour insérer des objets
        GameLogic.Instance.DisableTipToInsert();
        // remet en place l'objet en cours de déplacement
        GameLogic.Instance.CancelMoving();

        if (_panelManager.CurrentPanel.name == "p_Training" || GameLogic.Instance.SelectedPet == null)
        {
            _bn_Training.Value = false;
            _panelManager.BringIn("p_NotPanel", UIPanelManager.MENU_DIRECTION.Forwards);
        }
        else
        {
            _bn_Training.Value = true;
            // force de sélectionner un pet à l'ouverture du menu
            GameLogic.Instance.SelectedNothing = false;
            // déselectionne l'objet en cours
            GameLogic.Instance.SelectedEO.Deselect();
            // ouvre le menu d'entraînement
            _panelManager.BringIn("p_Training", UIPanelManager.MENU_DIRECTION.Forwards);

            GameManager.LogPageView("Training");
        }
    }
}
