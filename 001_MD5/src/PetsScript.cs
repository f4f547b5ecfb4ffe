/*
 * Drives the four pet-head slots of the HUD every frame from GameLogic's pet list. Start binds
 * each Head_N child's widgets into parallel lists indexed by slot and wires each slot's button to
 * the matching SelectPetN method by name. Update hides slots with no pet. For each slot with a
 * pet, it shows a command or care icon, a mood-based head animation, an XP bar, a level label and
 * a selected highlight. OptionsEvent opens the options panel only when no XP effect is pending.
 */
using System;
using System.Collections.Generic;
using FrozenFramework;
using UnityEngine;

public class PetsScript : MonoBehaviour
{
    /// <summary>
    /// These lists are parallel: index i in each one refers to the widgets under Head_i.
    /// </summary>
    private IList<GameObject> _heads = new List<GameObject>();
    private IList<UIButton> _petButtons = new List<UIButton>();
    private IList<PackedSprite> _petPanels = new List<PackedSprite>();
    private IList<PackedSprite> _petHeads = new List<PackedSprite>();
    private IList<PackedSprite> _commands = new List<PackedSprite>();
    private IList<SpriteText> _levels = new List<SpriteText>();
    private IList<UIProgressBar> _experiences = new List<UIProgressBar>();

    private UIPanelManager _panelManager;

    /// <summary>
    /// Records the last slot tapped through SelectPetN; it stays -1 until one is tapped.
    /// </summary>
    private Int32 _selectedIndex = -1;

    void Start()
    {
        _panelManager = transform.parent.parent.GetComponent<UIPanelManager>();

        // Four slots are assumed; a missing Head_i or child widget fails here.
        for (var i = 0; i < 4; i++)
        {
            Transform t = transform.parent.FindChild("Head_" + i);
            _heads.Add(t.gameObject);

            _petButtons.Add(t.FindChild("btn_Selector").GetComponent<UIButton>());
            _petPanels.Add(t.FindChild("ps_Panel").GetComponent<PackedSprite>());
            _petHeads.Add(t.FindChild("ps_Head").GetComponent<PackedSprite>());
            _commands.Add(t.FindChild("ps_Command").GetComponent<PackedSprite>());
            _levels.Add(t.FindChild("lbl_Level").GetComponent<SpriteText>());
            _experiences.Add(t.FindChild("pb_Experience").GetComponent<UIProgressBar>());

            // The button calls the method named in the string, so renaming SelectPet0–3 silently
            // breaks the wiring.
            _petButtons[i].scriptWithMethodToInvoke = this;
            _petButtons[i].methodToInvoke = "SelectPet" + i;
        }
    }

    void Update()
    {
        // Pets beyond the fourth never get a slot.
        IList<Pet> pets = GameLogic.Instance.Pets;
        for (int i = 0; i < 4; i++)
        {
            // This runs every frame, so removing a pet hides its slot on the next frame.
            if (i >= pets.Count)
            {
                _heads[i].SetActive(false);
                continue;
            }

            if (!_heads[i].activeInHierarchy)
                _heads[i].SetActive(true);

            Pet pet = pets[i];
            // Visibility and animation name are captured before any PlayAnim call, so the clip
            // restarts only when the icon was hidden or its animation changed, not every frame.
            bool prevHidden = _commands[i].IsHidden();
            var currAnim = _commands[i].GetCurAnim() != null ? _commands[i].GetCurAnim().name : string.Empty;
            bool hasCommand = false;
            // The command is matched by its ToString text; an unmatched name sets nothing and
            // leaves hasCommand false.
            if (pet.HaveCommandAction)
            {
                switch (pet.CommandAction.ToString())
                {
                    case "GiveMeFiveAction":
                    {
                        _commands[i].Hide(false);
                        _commands[i].PlayAnim("giveFive");

                        if (prevHidden || currAnim != _commands[i].GetCurAnim().name)
                            _commands[i].animation.Play();

                        hasCommand = true;

                        break;
                    }
                    case "LayDownAction":
                    {
                        _commands[i].Hide(false);
                        _commands[i].PlayAnim("layDown");

                        if (prevHidden || currAnim != _commands[i].GetCurAnim().name)
                            _commands[i].animation.Play();

                        hasCommand = true;

                        break;
                    }
                    case "PlayDeadAction":
                    {
                        _commands[i].Hide(false);
                        _commands[i].PlayAnim("playDead");

                        if (prevHidden || currAnim != _commands[i].GetCurAnim().name)
                            _commands[i].animation.Play();

                        hasCommand = true;

                        break;
                    }
                    case "SitAction":
                    {
                        _commands[i].Hide(false);
                        _commands[i].PlayAnim("sit");

                        if (prevHidden || currAnim != _commands[i].GetCurAnim().name)
                            _commands[i].animation.Play();

                        hasCommand = true;

                        break;
                    }
                }
            }

            // This is checked after the command block, so when both a command and a forced bath or
            // remedy are active, the forced action's animation is the one left playing.
            if (pet.ForcedAction != null)
            {
                switch (pet.ForcedAction.ToString())
                {
                    case "BathAction":
                    {
                        // Each bath or remedy type maps to its own icon animation; any other
                        // subtype leaves hasCommand unchanged.
                        switch (((BathAction) pet.ForcedAction).BathType)
                        {
                            case BathType.Soap:
                            {
                                _commands[i].Hide(false);
                                _commands[i].PlayAnim("soap");

                                if (prevHidden || currAnim != _commands[i].GetCurAnim().name)
                                    _commands[i].animation.Play();

                                hasCommand = true;

                                break;
                            }
                            case BathType.Shampoo:
                            {
                                _commands[i].Hide(false);
                                _commands[i].PlayAnim("shampoo");

                                if (prevHidden || currAnim != _commands[i].GetCurAnim().name)
                                    _commands[i].animation.Play();

                                hasCommand = true;

                                break;
                            }
                            case BathType.ShampooPro:
                            {
                                _commands[i].Hide(false);
                                _commands[i].PlayAnim("shampooPro");

                                if (prevHidden || currAnim != _commands[i].GetCurAnim().name)
                                    _commands[i].animation.Play();

                                hasCommand = true;

                                break;
                            }
                        }
                        break;
                    }
                    case "RemedyAction":
                    {
                        switch (((RemedyAction) pet.ForcedAction).RemedyType)
                        {
                            case RemedyType.Vitamin:
                            {
                                _commands[i].Hide(false);
                                _commands[i].PlayAnim("vitamin");

                                if (prevHidden || currAnim != _commands[i].GetCurAnim().name)
                                    _commands[i].animation.Play();

                                hasCommand = true;

                                break;
                            }
                            case RemedyType.Pill:
                            {
                                _commands[i].Hide(false);
                                _commands[i].PlayAnim("pill");

                                if (prevHidden || currAnim != _commands[i].GetCurAnim().name)
                                    _commands[i].animation.Play();

                                hasCommand = true;

                                break;
                            }
                            case RemedyType.Antibiotic:
                            {
                                _commands[i].Hide(false);
                                _commands[i].PlayAnim("antibiotic");

                                if (prevHidden || currAnim != _commands[i].GetCurAnim().name)
                                    _commands[i].animation.Play();

                                hasCommand = true;

                                break;
                            }
                        }
                        break;
                    }
                }
            }

            // Hiding happens only when neither block matched, which avoids hiding and showing the
            // icon within one frame.
            if (hasCommand == false)
                _commands[i].Hide(true);

            // gestion des images du pet
            var animName = String.Empty;

            // The animation name is the pet type followed by a mood suffix.
            switch (pet._petType)
            {
                case PetType.Fox:
                    animName = "fox";
                    break;
                case PetType.Pug:
                    animName = "pug";
                    break;
                case PetType.Puldo:
                    animName = "puldo";
                    break;
                case PetType.York:
                    animName = "york";
                    break;
            }

            // Happiness below 0.2 picks sad, below 0.7 normal, otherwise happy; a Pug at 0.5 plays
            // "pug_normal".
            var happiness = pet.AttributeManager[AttributeType.Happiness].Value;
            if (happiness < 0.2f)
                animName += "_sad";
            else if (happiness < 0.7f)
                animName += "_normal";
            else
                animName += "_happy";

            // The animation is replayed only when the name changes, so the head animation is not
            // restarted every frame.
            if (_petHeads[i].GetCurAnim() == null || _petHeads[i].GetCurAnim().name != animName)
                _petHeads[i].PlayAnim(animName);

            // gestion xp
            Level level = pet.Level;
            // Progress is measured within the current level: with XP 150, a current-level
            // threshold of 100 and a next threshold of 200, the bar shows 0.5. The cast makes the
            // division floating point instead of integer.
            var xpProgress = (level.XP - level.CurrentLevelXP) /
                             (float) (level.NextLevelXP(level.CurrentLevel) - level.CurrentLevelXP);
            if (_experiences[i].Value != xpProgress)
                _experiences[i].Value = xpProgress;

            var xpLabel = level.CurrentLevel.ToString();
            if (_levels[i].Text != xpLabel)
                _levels[i].Text = xpLabel;

            // The highlight shows only when this pet is the selected one, the selection is not set
            // to nothing, and no object is selected.
            if (pets[i] == GameLogic.Instance.SelectedPet &&
                GameLogic.Instance.SelectedNothing == false &&
                GameLogic.Instance.SelectedEO.EO == null)
                _petPanels[i].PlayAnim("selected");
            else
                _petPanels[i].RevertToStatic();
        }
    }

    /// <summary>
    /// While an XP position is pending or any XpEffect-tagged object exists, the tap is ignored and
    /// no sound plays.
    /// </summary>
    public void OptionsEvent()
    {
        if (GameLogic.Instance.HasXpQuantityPosition == false
            && GameObject.FindGameObjectsWithTag("XpEffect").Length == 0)
        {
            GameLogic.SoundManager.Button_FX.PlayFX();
            _panelManager.BringIn("p_Options", UIPanelManager.MENU_DIRECTION.Forwards);
        }
    }

    /// <summary>
    /// Slot indices follow GameLogic.Instance.Pets order, the same order Update uses to fill the
    /// heads.
    /// </summary>
    public void SelectPet0()
    {
        _selectedIndex = 0;
        GameLogic.Instance.SelectPet(_selectedIndex);
        GameLogic.SoundManager.Button_FX.PlayFX();
    }

    public void SelectPet1()
    {
        _selectedIndex = 1;
        GameLogic.Instance.SelectPet(_selectedIndex);
        GameLogic.SoundManager.Button_FX.PlayFX();
    }

    public void SelectPet2()
    {
        _selectedIndex = 2;
        GameLogic.Instance.SelectPet(_selectedIndex);
        GameLogic.SoundManager.Button_FX.PlayFX();
    }

    public void SelectPet3()
    {
        _selectedIndex = 3;
        GameLogic.Instance.SelectPet(_selectedIndex);
        GameLogic.SoundManager.Button_FX.PlayFX();
    }
}
