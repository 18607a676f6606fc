/*
 * Runs the build-phase weapon menu. Init activates one mode-specific root panel, then caches that
 * root's category panels and tab buttons by hierarchy path. Two bool arrays indexed by weapon id
 * record which weapons are unlocked and which should play a "new" animation. UpdateOpenedWeapons
 * turns these flags into button interactability, and the Show...Blink methods push them into
 * animator bools. Init must run before any other public method, because it fills every cached
 * reference and only then publishes the static instance. Update counts down a small frame delay
 * that gates the weapon selection highlight.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Scene component for the build menu. Its cached references are all filled by Init, which must be
/// called explicitly because Start does not call it.
/// </summary>
public class BuildingGUI : MonoBehaviour
{
  /// <summary>
  /// Returns m_instance, which Init assigns as its last step, so this is null until Init has
  /// finished at least once.
  /// </summary>
  public static BuildingGUI instance
  {
    get { return m_instance; }
  }
  /// <summary>
  /// Mode root panels assigned in the inspector. Init activates the one matching the current mode
  /// and deactivates the rest. m_handModeGUI is null-checked everywhere it is used, so it may be
  /// left unassigned.
  /// </summary>
  [SerializeField]
  GameObject m_labGUI;
  [SerializeField]
  GameObject m_medievalGUI;
  [SerializeField]
  GameObject m_sanboxGUI;
  [SerializeField]
  GameObject m_handModeGUI;

  /// <summary>
  /// Found in Init under the active mode root, together with the category panels below it.
  /// </summary>
  private GameObject m_clearZonesPanel;
  private GameObject m_fireguns;
  private Animator m_firegunsAnim;
  private Animator m_startGameAnim;
  private Animator m_clearAnim;
  private GameObject m_explosives;
  private GameObject m_meleeweapons;
  private GameObject m_other;
  private GameObject m_other2;
  /// <summary>
  /// These medieval-variant panels are only looked up in CHALLANGE and DESTROY and stay null
  /// otherwise. That is why HideAllWeaponsTabs and GetButtonsHolders test them for null.
  /// </summary>
  private GameObject m_otherMedieval;
  private GameObject m_otherMedieval2;
  private GameObject m_firegunsMedieval;
  private GameObject m_explosivesMedieval;
  private GameObject m_meleeMedieval;
  /// <summary>
  /// Element 0 comes from the "other" panel. Element 1 is added only in CHALLANGE and DESTROY, from
  /// "otherMedieval".
  /// </summary>
  private List<Button> m_teleport = new List<Button>();
  private List<Button> m_block = new List<Button>();

  private bool m_inited = false;
  private bool m_showForMobile = false;

  private static BuildingGUI m_instance = null;

  private void Start()
  {
    m_inited = false;
  }

  /// <summary>
  /// Mode selection comes first because "title" becomes the prefix of every later Find path. Each
  /// path must exist under this transform, otherwise the .gameObject or GetComponent call on the
  /// Find result throws.
  /// </summary>
  public void Init()
  {
    // For a mode the switch does not list, no root panel is toggled and the paths resolve under
    // "lab".
    string title = "lab";
    switch (GameMode.GetGameMode())
    {
      case GameMode.MODE.LAB:
        title = "lab";
        m_medievalGUI.SetActive(false);
        m_sanboxGUI.SetActive(false);
        m_labGUI.SetActive(true);
        if (m_handModeGUI)
          m_handModeGUI.SetActive(false);
        break;
      case GameMode.MODE.MEDIEVAL:
        title = "medieval";
        m_medievalGUI.SetActive(true);
        m_sanboxGUI.SetActive(false);
        m_labGUI.SetActive(false);
        if (m_handModeGUI)
          m_handModeGUI.SetActive(false);
        break;
      // Both sandbox modes share the "sandbox" root, which holds lab-style and medieval-style
      // categories side by side.
      case GameMode.MODE.CHALLANGE:
      case GameMode.MODE.DESTROY:
        title = "sandbox";
        m_medievalGUI.SetActive(false);
        m_sanboxGUI.SetActive(true);
        m_labGUI.SetActive(false);
        if (m_handModeGUI)
          m_handModeGUI.SetActive(false);
        break;
      // The later Finds look under "handMode/", while InitObject and UpdateOpenedWeapons return
      // early in this mode and skip their lookups.
      case GameMode.MODE.HANDMODE:
        title = "handMode";
        m_medievalGUI.SetActive(false);
        m_sanboxGUI.SetActive(false);
        m_labGUI.SetActive(false);
       if (m_handModeGUI)
          m_handModeGUI.SetActive(true);
        break;
    }

    m_clearZonesPanel = transform.Find("ClearZonesPanel").gameObject;
    m_explosives = transform.Find(title + "/explosives").gameObject;
    m_fireguns = transform.Find(title + "/fireguns").gameObject;
    m_meleeweapons = transform.Find(title + "/meleeweapons").gameObject;
    m_other = transform.Find(title + "/other").gameObject;
    m_firegunsAnim = transform.Find(title + "/b_fireguns").GetComponent<Animator>();
    
    // Both start buttons are deactivated first, so after the branch below only the one matching
    // the dungeon/non-dungeon choice is active.
    transform.Find("b_StartGame_dungeon").gameObject.SetActive(false);
    transform.Find("b_StartGame").gameObject.SetActive(false);

    if (GameMode.IsDungeonMode())
      m_startGameAnim = transform.Find("b_StartGame_dungeon").GetComponent<Animator>();
    else
      m_startGameAnim = transform.Find("b_StartGame").GetComponent<Animator>();

    m_startGameAnim.gameObject.SetActive(true);
    m_clearAnim = transform.Find("_ClearZones").GetComponent<Animator>();

    // other_2 and its tab button are resolved for every mode, so m_other2 is non-null after Init
    // whenever the path exists.
    m_other2 = transform.Find(title + "/other_2").gameObject;
    m_bOther2 = transform.Find(title + "/b_other2").GetComponent<Button>();

    // Only the sandbox root has the second explosives and melee panels, so these lookups are
    // limited to CHALLANGE and DESTROY.
    if ((GameMode.GetGameMode() == GameMode.MODE.CHALLANGE)
      || (GameMode.GetGameMode() == GameMode.MODE.DESTROY))
    {
      m_other2 = transform.Find(title + "/other_2").gameObject;
      m_bOther2 = transform.Find(title + "/b_other2").GetComponent<Button>();
      m_bExplosivesMedieval = transform.Find(title + "/b_exposives2").gameObject.GetComponent<Button>();
      m_bMeleeweaponsMedieval = transform.Find(title + "/b_meleeweaponsMedival").gameObject.GetComponent<Button>();
      m_meleeMedieval = transform.Find(title + "/meleeweapons2").gameObject;
      m_explosivesMedieval = transform.Find(title + "/explosivesMedeival").gameObject;
    }

    // The selection highlight starts hidden. ShowWeaponButtonSelection later reparents it onto
    // individual weapon buttons.
    m_weaponSelection = transform.Find("weapon_selection");
    m_weaponSelection.gameObject.SetActive(false);

    m_categoryName = transform.Find("CategoryInfo").Find("name").GetComponent<Text>();
    m_categoryInfoAnim = transform.Find("CategoryInfo").GetComponent<Animator>();

    m_bFireguns = transform.Find(title + "/b_fireguns").GetComponent<Button>();
    m_bExplosives = transform.Find(title + "/b_exposives").GetComponent<Button>();
    m_bMeleeweapons = transform.Find(title + "/b_meleeweapons").GetComponent<Button>();
    m_bOther = transform.Find(title + "/b_other").GetComponent<Button>();
    // The medieval-style "other" and fireguns panels are cached only for the sandbox root. The
    // Show...Medieval methods depend on them.
    if ((GameMode.GetGameMode() == GameMode.MODE.CHALLANGE)
      || (GameMode.GetGameMode() == GameMode.MODE.DESTROY))
    {
      m_otherMedieval = transform.Find(title + "/otherMedieval").gameObject;
      m_otherMedieval2 = transform.Find(title + "/otherMedieval_2").gameObject;
      m_bOtherMedieval2 = transform.Find(title + "/b_otherMedieval2").GetComponent<Button>();
      m_firegunsMedieval = transform.Find(title + "/firegunsMedieval").gameObject;
      m_bOtherMedieval = transform.Find(title + "/b_otherMedieval").GetComponent<Button>();
      m_bFiregunsMedieval = transform.Find(title + "/b_firegunsMedieval").GetComponent<Button>();
    }

    // Requires m_clearZonesPanel from the first Find above.
    SetClearZonesActive(false);
    // Collects the per-item buttons (block, teleport, dragon, disco) after the category paths are
    // known.
    InitObject();

    // m_grid must be set before ShowExplosives below, because every Show method starts by calling
    // m_grid.TrySellSelectedWeapon.
    m_grid = GameObject.Find("PlacementGrid").GetComponent<PlacementGrid>();

    m_weaponInfo = transform.Find("WeaponInfo").GetComponent<WeaponInfo>();

    // Resets every tab, then opens explosives as the default category. This needs the tab buttons
    // and m_categoryInfoAnim cached above.
    HideAllWeaponsTabs();
    ShowExplosives();

    // Both arrays are cleared together. They have the same length, so m_gunsOpened.Length is a
    // valid bound for both.
    for (int i = 0; i < m_gunsOpened.Length; i++)
    {
      m_gunsOpened[i] = false;
      m_gunsNeedToBlink[i] = false;
    }

    // The two mine ids start unlocked in every mode.
    m_gunsOpened[ATT.MINE] = true;
    m_gunsOpened[ATT.MINE_LAB] = true;

    UpdateButtonsLock();
    // addBlink is false, so weapons unlocked at startup do not get marked as new. updateUpgrades
    // is false because UpdateButtonsLock has just run.
    UpdateOpenedWeapons(false, false);
    // Removed again in OnDestroy, so language changes stop reaching UpdateText once this object is
    // gone.
    Localization.Instance.OnChangeLang += UpdateText;

    UpdateText();

    // DESTROY mode drops the walls and ceiling options from the clear-zones panel.
    if (GameMode.GetGameMode() == GameMode.MODE.DESTROY)
      PrepareDesertMode();

    m_instance = this;
  }

  /// <summary>
  /// Must match the subscription made in Init. Without it, Localization would keep calling
  /// UpdateText on a destroyed object.
  /// </summary>
  public void OnDestroy()
  {
    Localization.Instance.OnChangeLang -= UpdateText;
  }

  /// <summary>
  /// Fills the block and teleport lists and the disco and dragon buttons that the Enable/Disable
  /// methods toggle individually. In hand mode it returns before any lookup, so the lists stay
  /// empty and the single buttons stay null.
  /// </summary>
  private void InitObject()
  {
    string title = string.Empty;
    string medieval = string.Empty;

    GameMode.MODE mode = GameMode.GetGameMode();

    if (mode == GameMode.MODE.HANDMODE)
      return;

    switch (mode)
    {
      case GameMode.MODE.LAB:
        title = "lab";
        break;
      case GameMode.MODE.MEDIEVAL:
        title = "medieval";
        break;
      case GameMode.MODE.CHALLANGE:
      case GameMode.MODE.DESTROY:
        title = "sandbox";
        // The suffix only affects the fireguns path. In sandbox the dragon buttons live under
        // "firegunsMedieval", in medieval under "fireguns".
        medieval = "Medieval";
        break;
    }

    m_block.Add(transform.Find(title + "/other/b_block").GetComponent<Button>());
    m_teleport.Add(transform.Find(title + "/other/b_teleport").GetComponent<Button>());
    if ((mode == GameMode.MODE.CHALLANGE)
      || (mode == GameMode.MODE.DESTROY))
    {
      m_block.Add(transform.Find(title + "/otherMedieval/b_block").GetComponent<Button>());
      m_teleport.Add(transform.Find(title + "/otherMedieval/b_teleport").GetComponent<Button>());
    }

    // In LAB the dragon buttons are not looked up and remain null.
    if (mode != GameMode.MODE.LAB)
    {
      m_dragonFire = transform.Find(title + "/fireguns" + medieval + "/b_dragonFire").GetComponent<Button>();
      m_dragonFrost = transform.Find(title + "/fireguns" + medieval + "/b_dragonFrost").GetComponent<Button>();
    }

    // The disco button is looked up in LAB, CHALLANGE and DESTROY. It stays null in MEDIEVAL and
    // in hand mode.
    if (mode != GameMode.MODE.MEDIEVAL)
      m_disco = transform.Find(title + "/other_2/b_discoBall").GetComponent<Button>();
  }

  /// <summary>
  /// Rewrites the five clear-zone labels from localization keys. It runs once from Init and again
  /// on every language change.
  /// </summary>
  private void UpdateText()
  {
    m_clearZonesPanel.transform.Find("Clear_all").Find("Text").GetComponent<Text>().text = Localization.GetText("all_zones");
    m_clearZonesPanel.transform.Find("Clear_walls").Find("Text").GetComponent<Text>().text = Localization.GetText("walls_text");
    m_clearZonesPanel.transform.Find("Clear_center").Find("Text").GetComponent<Text>().text = Localization.GetText("center_text");
    m_clearZonesPanel.transform.Find("Clear_ceiling").Find("Text").GetComponent<Text>().text = Localization.GetText("roof_text");
    m_clearZonesPanel.transform.Find("Clear_floor").Find("Text").GetComponent<Text>().text = Localization.GetText("floor_text");
  }

  /// <summary>
  /// Scans the children of m_explosives that carry a WeaponButton. Each child whose id is flagged
  /// in m_gunsNeedToBlink gets its "new" bool set to true, and the category button's "new" bool
  /// becomes true if any child was flagged, false if none. For example, with children for ids a and
  /// b and only b flagged, b's child and the category button both get true. When
  /// onlyCheckCategoryButton is true, child animators are left untouched and only the category
  /// button is recomputed.
  /// </summary>
  public void ShowExplosivesBlink(bool onlyCheckCategoryButton = false)
  {
    bool needBlink = false;
    GameObject childGameObject = null;
    for (int i = 0; i < m_explosives.transform.childCount; ++i)
    {
      childGameObject = m_explosives.transform.GetChild(i).gameObject;
      if (childGameObject.GetComponent<WeaponButton>() == null)
        continue;

      int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

      if (m_gunsNeedToBlink[id])
      {
        if (!onlyCheckCategoryButton)
          childGameObject.transform.Find("avaible").GetComponent<Animator>().SetBool("new", true);

        needBlink = true;
      }
    }

    m_bExplosives.transform.Find("avaible").GetComponent<Animator>().SetBool("new", needBlink);
  }

  /// <summary>
  /// Same scan as ShowExplosivesBlink, over m_fireguns, driving the m_bFireguns indicator.
  /// </summary>
  public void ShowFiregunsBlink(bool onlyCheckCategoryButton = false)
  {
    bool needBlink = false;
    GameObject childGameObject = null;
    for (int i = 0; i < m_fireguns.transform.childCount; ++i)
    {
      childGameObject = m_fireguns.transform.GetChild(i).gameObject;
      if (childGameObject.GetComponent<WeaponButton>() == null)
        continue;

      int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

      if (m_gunsNeedToBlink[id])
      {
        if (!onlyCheckCategoryButton)
          childGameObject.transform.Find("avaible").GetComponent<Animator>().SetBool("new", true);

        needBlink = true;
      }
    }

    m_bFireguns.transform.Find("avaible").GetComponent<Animator>().SetBool("new", needBlink);
  }

  /// <summary>
  /// Same scan over m_meleeweapons, driving m_bMeleeweapons. ShowMeleeMedieval also calls it, so
  /// the second melee panel's children are not scanned there.
  /// </summary>
  public void ShowMeleeWeaponsBlink(bool onlyCheckCategoryButton = false)
  {
    bool needBlink = false;

    GameObject childGameObject = null;
    for (int i = 0; i < m_meleeweapons.transform.childCount; ++i)
    {
      childGameObject = m_meleeweapons.transform.GetChild(i).gameObject;

      if (childGameObject.GetComponent<WeaponButton>() == null)
        continue;

      int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

      if (m_gunsNeedToBlink[id])
      {
        if (!onlyCheckCategoryButton)
          childGameObject.transform.Find("avaible").GetComponent<Animator>().SetBool("new", true);

        needBlink = true;
      }
    }

    m_bMeleeweapons.transform.Find("avaible").GetComponent<Animator>().SetBool("new", needBlink);
  }

  /// <summary>
  /// Same scan over m_other, driving the m_bOther indicator.
  /// </summary>
  public void ShowOtherWeaponsBlink(bool onlyCheckCategoryButton = false)
  {
    bool needBlink = false;

    GameObject childGameObject = null;
    for (int i = 0; i < m_other.transform.childCount; ++i)
    {
      childGameObject = m_other.transform.GetChild(i).gameObject;

      if (childGameObject.GetComponent<WeaponButton>() == null)
        continue;

      int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

      if (m_gunsNeedToBlink[id])
      {
        if (!onlyCheckCategoryButton)
          childGameObject.transform.Find("avaible").GetComponent<Animator>().SetBool("new", true);

        needBlink = true;
      }
    }

    m_bOther.transform.Find("avaible").GetComponent<Animator>().SetBool("new", needBlink);
  }

  /// <summary>
  /// Same scan over m_other2, driving m_bOther2. DontBlinkAsNewAnymore does not call it, so
  /// m_bOther2's indicator is only recomputed when the other_2 tab opens.
  /// </summary>
  public void ShowOther2WeaponsBlink(bool onlyCheckCategoryButton = false)
  {
    bool needBlink = false;

    GameObject childGameObject = null;
    for (int i = 0; i < m_other2.transform.childCount; ++i)
    {
      childGameObject = m_other2.transform.GetChild(i).gameObject;

      if (childGameObject.GetComponent<WeaponButton>() == null)
        continue;

      int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

      if (m_gunsNeedToBlink[id])
      {
        if (!onlyCheckCategoryButton)
          childGameObject.transform.Find("avaible").GetComponent<Animator>().SetBool("new", true);

        needBlink = true;
      }
    }

    m_bOther2.transform.Find("avaible").GetComponent<Animator>().SetBool("new", needBlink);
  }

  /// <summary>
  /// Same scan over m_otherMedieval, driving m_bOtherMedieval. Both ShowOtherMedieval and
  /// ShowOtherMedieval2 call it.
  /// </summary>
  public void ShowOtherMedievalBlink(bool onlyCheckCategoryButton = false)
  {
    bool needBlink = false;

    GameObject childGameObject = null;
    for (int i = 0; i < m_otherMedieval.transform.childCount; ++i)
    {
      childGameObject = m_otherMedieval.transform.GetChild(i).gameObject;

      if (childGameObject.GetComponent<WeaponButton>() == null)
        continue;

      int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

      if (m_gunsNeedToBlink[id])
      {
        if (!onlyCheckCategoryButton)
          childGameObject.transform.Find("avaible").GetComponent<Animator>().SetBool("new", true);

        needBlink = true;
      }
    }

    m_bOtherMedieval.transform.Find("avaible").GetComponent<Animator>().SetBool("new", needBlink);
  }

  /// <summary>
  /// Same scan over m_firegunsMedieval, driving m_bFiregunsMedieval. It requires the sandbox-only
  /// references set in Init.
  /// </summary>
  public void ShowFiregunsMedievalBlink(bool onlyCheckCategoryButton = false)
  {
    bool needBlink = false;

    GameObject childGameObject = null;
    for (int i = 0; i < m_firegunsMedieval.transform.childCount; ++i)
    {
      childGameObject = m_firegunsMedieval.transform.GetChild(i).gameObject;

      if (childGameObject.GetComponent<WeaponButton>() == null)
        continue;

      int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

      if (m_gunsNeedToBlink[id])
      {
        if (!onlyCheckCategoryButton)
          childGameObject.transform.Find("avaible").GetComponent<Animator>().SetBool("new", true);

        needBlink = true;
      }
    }

    m_bFiregunsMedieval.transform.Find("avaible").GetComponent<Animator>().SetBool("new", needBlink);
  }

  /// <summary>
  /// Unlocks every id, then refreshes with addBlink false, so a full unlock does not mark every
  /// weapon as new.
  /// </summary>
  public void OpenAllWeapons()
  {
    for (int i = 0; i < m_gunsOpened.Length; ++i)
    {
      m_gunsOpened[i] = true;
    }

    UpdateOpenedWeapons(true, false);
  }

  /// <summary>
  /// Walks each category panel's WeaponButton children and derives each button's interactable
  /// state. Blink marking comes first, then the unlock flag (skipped for ended weapons), then the
  /// item-specific and DESTROY overrides. Example: a weapon just unlocked whose button is still
  /// disabled, with addBlink true and nothing else applying, gets flagged for blinking and then
  /// enabled.
  /// </summary>
  public void UpdateOpenedWeapons(bool updateUpgrades = true, bool addBlink = true)
  {
    if (GameMode.GetGameMode() == GameMode.MODE.HANDMODE)
      return;

    GameObject childGameObject = null;

    for (int i = 0; i < m_explosives.transform.childCount; ++i)
    {
      childGameObject = m_explosives.transform.GetChild(i).gameObject;
      if (childGameObject.GetComponent<WeaponButton>() == null)
        continue;

      int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

      // The old interactable value is read before it is overwritten below, so only a transition
      // from disabled to unlocked produces a blink. Reversing the two steps would lose that
      // transition.
      if (m_gunsOpened[id] && childGameObject.GetComponent<Button>().interactable == false && addBlink)
        m_gunsNeedToBlink[id] = true;

      // When WeaponsCounter reports the weapon as ended, the button keeps whatever state it
      // already had.
      if (!WeaponsCounter.IsWeaponEnded(id))
        childGameObject.GetComponent<Button>().interactable = m_gunsOpened[id];

      // Applied after the unlock step, so a weapon closed by DestroyerMode stays disabled even
      // when unlocked.
      if (GameMode.GetGameMode() == GameMode.MODE.DESTROY)
      {
        if (DestroyerMode.IsWeaponClosed(id))
          childGameObject.GetComponent<Button>().interactable = false;
      }
    }

    for (int i = 0; i < m_fireguns.transform.childCount; ++i)
    {
      childGameObject = m_fireguns.transform.GetChild(i).gameObject;
      if (childGameObject.GetComponent<WeaponButton>() == null)
        continue;

      int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

      if (m_gunsOpened[id] && childGameObject.GetComponent<Button>().interactable == false && addBlink)
        m_gunsNeedToBlink[id] = true;

      if (!WeaponsCounter.IsWeaponEnded(id))
        childGameObject.GetComponent<Button>().interactable = m_gunsOpened[id];

      if (GameMode.GetGameMode() == GameMode.MODE.DESTROY)
      {
        if (DestroyerMode.IsWeaponClosed(id))
          childGameObject.GetComponent<Button>().interactable = false;
      }
    }

    for (int i = 0; i < m_meleeweapons.transform.childCount; ++i)
    {
      childGameObject = m_meleeweapons.transform.GetChild(i).gameObject;
      if (childGameObject.GetComponent<WeaponButton>() == null)
        continue;

      int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

      if (m_gunsOpened[id] && childGameObject.GetComponent<Button>().interactable == false && addBlink)
        m_gunsNeedToBlink[id] = true;

      if (!WeaponsCounter.IsWeaponEnded(id))
        childGameObject.GetComponent<Button>().interactable = m_gunsOpened[id];

      if (GameMode.GetGameMode() == GameMode.MODE.DESTROY)
      {
        if (DestroyerMode.IsWeaponClosed(id))
          childGameObject.GetComponent<Button>().interactable = false;
      }
    }

    for (int i = 0; i < m_other.transform.childCount; ++i)
    {
      childGameObject = m_other.transform.GetChild(i).gameObject;
      if (childGameObject.GetComponent<WeaponButton>() == null)
        continue;

      int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

      // Stays true unless a single-placement item already exists. When false, the button is forced
      // off and no blink is recorded for it.
      bool needExtraCheck = true;

      // A block already present on the placement grid disables the block button.
      if (id == ATT.BLOCK)
      {
        GameObject block = GameObject.Find("PlacementGrid").GetComponent<PlacementGrid>().GetBlock();
        if (block != null)
        {
          needExtraCheck = false;
        }
      }

      if (id == ATT.DISCO_BALL)
      {
        GameObject disco = GameObject.Find("PlacementGrid").GetComponent<PlacementGrid>().GetDisco();
        if (disco != null)
          needExtraCheck = false;
      }

      // Any existing teleport, as reported by TeleportManager, disables both teleport button
      // variants. Otherwise the normal unlock check applies.
      if (id == ATT.TELEPORT || id == ATT.TELEPORT_LAB)
      {
        needExtraCheck = !GameObject.Find("Managers").GetComponent<TeleportManager>().IsTeleportExist();
      }

      if (m_gunsOpened[id] && childGameObject.GetComponent<Button>().interactable == false && addBlink && needExtraCheck)
        m_gunsNeedToBlink[id] = true;

      if (needExtraCheck)
      {
        if (!WeaponsCounter.IsWeaponEnded(id))
          childGameObject.GetComponent<Button>().interactable = m_gunsOpened[id];
      }
      else
      {
        childGameObject.GetComponent<Button>().interactable = false;
      }

      if (GameMode.GetGameMode() == GameMode.MODE.DESTROY)
      {
        if (DestroyerMode.IsWeaponClosed(id))
          childGameObject.GetComponent<Button>().interactable = false;
      }

      // Checked last, so a wheel upgrade level of exactly 1 disables both wheel buttons regardless
      // of the earlier steps.
      if (childGameObject.name == "b_wheel" || childGameObject.name == "b_wheel_r")
      {
        int wheelsLevel = GUIManager.instance.GetUpgradesGUI().GetWeaponLevel(ATT.WHEEL);
        if (wheelsLevel == 1)
          childGameObject.GetComponent<Button>().interactable = false;
      }
    }

    // The other_2 panel is refreshed in LAB, DESTROY and MEDIEVAL. CHALLANGE skips it here.
    if (GameMode.GetGameMode() == GameMode.MODE.LAB || GameMode.GetGameMode() == GameMode.MODE.DESTROY || GameMode.GetGameMode() == GameMode.MODE.MEDIEVAL)
    {
      for (int i = 0; i < m_other2.transform.childCount; ++i)
      {
        childGameObject = m_other2.transform.GetChild(i).gameObject;
        if (childGameObject.GetComponent<WeaponButton>() == null)
          continue;

        int id = childGameObject.GetComponent<WeaponButton>().m_weaponId;

        bool needExtraCheck = true;

        if (id == ATT.DISCO_BALL)
        {
          GameObject disco = GameObject.Find("PlacementGrid").GetComponent<PlacementGrid>().GetDisco();
          if (disco != null)
            needExtraCheck = false;
        }

        if (m_gunsOpened[id] && childGameObject.GetComponent<Button>().interactable == false && addBlink && needExtraCheck)
          m_gunsNeedToBlink[id] = true;

        if (needExtraCheck)
        {
          if (!WeaponsCounter.IsWeaponEnded(id))
            childGameObject.GetComponent<Button>().interactable = m_gunsOpened[id];
        }
        else
        {
          childGameObject.GetComponent<Button>().interactable = false;
        }

        // A force-field upgrade level of exactly 1 disables the three gravity buttons. The DESTROY
        // check after it can only turn buttons off as well.
        if (childGameObject.name == "b_gravity_d" || childGameObject.name == "b_gravity_l" || childGameObject.name == "b_gravity_r")
        {
          int forceLevel = GUIManager.instance.GetUpgradesGUI().GetWeaponLevel(ATT.FORCE_FIELD);
          if (forceLevel == 1)
            childGameObject.GetComponent<Button>().interactable = false;
        }

        if (GameMode.GetGameMode() == GameMode.MODE.DESTROY)
        {
          if (DestroyerMode.IsWeaponClosed(id))
            childGameObject.GetComponent<Button>().interactable = false;
        }
      }
    }

    // The upgrade button locks are refreshed only when the caller asks for it.
    if (updateUpgrades)
      UpdateButtonsLock();
  }

  private void SetClearZonesActive(bool flag)
  {
    m_clearZonesPanel.SetActive(flag);
  }

  /// <summary>
  /// Opening the panel also makes the grid ignore selection and switches the input manager to the
  /// CLEAR_ZONE menu. For gamepad input, the panel's controller component is shown so navigation
  /// has a target. HideClearZones reverses all three.
  /// </summary>
  public void ShowClearZones()
  {
    SetClearZonesActive(true);
    m_grid.IgnoreSelection();

    MyInputManager.instance.ChangeMenu(MenuType.CLEAR_ZONE);
    if (MyInputManager.instance.currentInput == InputType.GAMEPAD)
    {
      m_clearZonesPanel.GetComponent<ClearZoneControllerInput>().Show();
    }
  }

  public void HideClearZones()
  {
    SetClearZonesActive(false);
    m_grid.StopIgnoreSelection();

    MyInputManager.instance.ChangeMenu(MenuType.INGAME);
  }

  /// <summary>
  /// Converts the mouse position through the final camera into the local space of the "_ClearZones"
  /// rect. The panel stays open when the pointer is horizontally inside the rect and above its top
  /// edge, and closes otherwise. Example: with xMin -50, xMax 50 and yMax 20, a local point (10,
  /// 40) returns early, while (10, 0) or (80, 40) closes the panel.
  /// </summary>
  public void HideClearZonesAfterButton()
  {
    RectTransform t = transform.Find("_ClearZones").GetComponent<RectTransform>();
    Vector2 localPoints = (Vector2)t.InverseTransformPoint(MainCamera.instance.finalCamera.ScreenToWorldPoint(Input.mousePosition));

    Rect r = transform.Find("_ClearZones").GetComponent<RectTransform>().rect;

    if ((localPoints.x > r.xMin) && (localPoints.x < r.xMax) && (localPoints.y > r.yMax))
      return;

    HideClearZones();
  }

  /// <summary>
  /// Disables every collected block button. In CHALLANGE and DESTROY that is two buttons, in other
  /// modes one.
  /// </summary>
  public void DisableBlockButton()
  {
    m_block.ForEach(x => x.interactable = false);
  }

  /// <summary>
  /// Once both dummy-destroyed save flags are set, every block button is re-enabled. Otherwise only
  /// one is enabled, chosen by whether element 0's weapon id counts as lab on the placement grid.
  /// BLOCK and BLOCK_LAB pick opposite elements. OnPointerExit(null) resets each re-enabled
  /// button's hover state so it redraws normally.
  /// </summary>
  public void EnableBlockButton(int weaponType)
  {
    if (GameSave.labDummyDestroyed && GameSave.dungeonDummyDestroyed)
    {
      m_block.ForEach(x => x.interactable = true);
      m_block.ForEach(x => x.OnPointerExit(null));
      return;
    }

    // The else branches index element 1, which exists only in CHALLANGE and DESTROY.
    if (weaponType == ATT.BLOCK)
    {
      if (Game.instance.placementGrid.IsWeapoinIdLab(m_block[0].GetComponent<WeaponButton>().m_weaponId))
      {
        m_block[0].interactable = true;
        m_block[0].OnPointerExit(null);
      }
      else
      {
        m_block[1].interactable = true;
        m_block[1].OnPointerExit(null);
      }
    }
    else if (weaponType == ATT.BLOCK_LAB)
    {
      if (!Game.instance.placementGrid.IsWeapoinIdLab(m_block[0].GetComponent<WeaponButton>().m_weaponId))
      {
        m_block[0].interactable = true;
        m_block[0].OnPointerExit(null);
      }
      else
      {
        m_block[1].interactable = true;
        m_block[1].OnPointerExit(null);
      }
    }
  }

  /// <summary>
  /// m_disco is set only outside MEDIEVAL and hand mode, so this and EnableDiscoButton rely on
  /// that.
  /// </summary>
  public void DisableDiscoButton()
  {
    m_disco.interactable = false;
  }

  public void EnableDiscoButton()
  {
    m_disco.interactable = true;
    m_disco.OnPointerExit(null);
  }

  /// <summary>
  /// m_dragonFire is set only outside LAB and hand mode.
  /// </summary>
  public void DisableDragonFireButton()
  {
    m_dragonFire.interactable = false;
  }

  public void EnableDragonFireButton()
  {
    m_dragonFire.interactable = true;
    m_dragonFire.OnPointerExit(null);
  }

  /// <summary>
  /// The null check lets this run in modes where InitObject found no frost button.
  /// </summary>
  public void DisableDragonFrostButton()
  {
    if (m_dragonFrost != null)
      m_dragonFrost.interactable = false;
  }

  public void EnableDragonFrostButton()
  {
    if (m_dragonFrost != null)
    {
      m_dragonFrost.interactable = true;
      m_dragonFrost.OnPointerExit(null);
    }
  }

  /// <summary>
  /// Disables every collected teleport button, mirroring DisableBlockButton.
  /// </summary>
  public void DisableTeleportButton()
  {
    m_teleport.ForEach(x => x.interactable = false);
  }

  /// <summary>
  /// Same selection rule as EnableBlockButton. Element 1 exists only in CHALLANGE and DESTROY.
  /// </summary>
  public void EnableTeleportButton(int weaponType)
  {
    if (GameSave.labDummyDestroyed && GameSave.dungeonDummyDestroyed)
    {
      m_teleport.ForEach(x => x.interactable = true);
      m_teleport.ForEach(x => x.OnPointerExit(null));
      return;
    }

    if (weaponType == ATT.TELEPORT)
    {
      if (Game.instance.placementGrid.IsWeapoinIdLab(m_teleport[0].GetComponent<WeaponButton>().m_weaponId))
      {
        m_teleport[0].interactable = true;
        m_teleport[0].OnPointerExit(null);
      }
      else
      {
        m_teleport[1].interactable = true;
        m_teleport[1].OnPointerExit(null);
      }
    }
    else if (weaponType == ATT.TELEPORT_LAB)
    {
      if (!Game.instance.placementGrid.IsWeapoinIdLab(m_teleport[0].GetComponent<WeaponButton>().m_weaponId))
      {
        m_teleport[0].interactable = true;
        m_teleport[0].OnPointerExit(null);
      }
      else
      {
        m_teleport[1].interactable = true;
        m_teleport[1].OnPointerExit(null);
      }
    }
  }

  /// <summary>
  /// Returns every tab to the closed state: category buttons are re-enabled with hover reset and
  /// all category panels are hidden. Tab button GameObjects are not activated or deactivated here.
  /// Each Show method does that afterwards, and each call fires the "need_show" trigger on the
  /// category info animator.
  /// </summary>
  public void HideAllWeaponsTabs()
  {
    m_categoryInfoAnim.SetTrigger("need_show");

    m_bMeleeweapons.interactable = true;
    m_bExplosives.interactable = true;
    m_bFireguns.interactable = true;
    m_bOther.interactable = true;

    m_bMeleeweapons.OnPointerExit(null);
    m_bExplosives.OnPointerExit(null);
    m_bFireguns.OnPointerExit(null);
    m_bOther.OnPointerExit(null);

    m_fireguns.SetActive(false);
    m_meleeweapons.SetActive(false);
    m_explosives.SetActive(false);
    m_other.SetActive(false);

    // These four references exist only in sandbox modes. The remaining optional panels are
    // null-checked individually below.
    if (GameMode.GetGameMode() == GameMode.MODE.CHALLANGE || GameMode.GetGameMode() == GameMode.MODE.DESTROY)
    {
      m_bOtherMedieval.interactable = true;
      m_bFiregunsMedieval.interactable = true;

      m_bOtherMedieval.OnPointerExit(null);
      m_bFiregunsMedieval.OnPointerExit(null);

      m_otherMedieval.SetActive(false);
      m_firegunsMedieval.SetActive(false);
    }

    if (m_other2 != null)
      m_other2.SetActive(false);

    if (m_explosivesMedieval != null)
      m_explosivesMedieval.SetActive(false);

    if (m_otherMedieval2 != null)
      m_otherMedieval2.SetActive(false);

    if (m_meleeMedieval != null)
      m_meleeMedieval.SetActive(false);
  }

  /// <summary>
  /// Every Show method follows the same order: resolve the grid selection, reset all tabs, hide its
  /// own tab button and activate the next one, open its panel, set the localized title, play the
  /// sound and refresh blinks. Outside sandbox the buttons cycle explosives, fireguns, melee,
  /// other, other_2, back to explosives. In sandbox each category's medieval variant is inserted
  /// after it.
  /// </summary>
  public void ShowFireguns()
  {
    m_grid.TrySellSelectedWeapon();
    HideAllWeaponsTabs();

    m_bFireguns.gameObject.SetActive(false);
    if ((GameMode.GetGameMode() == GameMode.MODE.CHALLANGE)
      || (GameMode.GetGameMode() == GameMode.MODE.DESTROY))
    {
      m_bFiregunsMedieval.gameObject.SetActive(true);
    }
    else
    {
      m_bMeleeweapons.gameObject.SetActive(true);
    }

    m_fireguns.SetActive(true);
    m_categoryName.text = Localization.GetText("fireguns");

    UISounds.PlayGuiCategory();
    ShowFiregunsBlink();
  }

  public void ShowMelee()
  {
    m_grid.TrySellSelectedWeapon();

    HideAllWeaponsTabs();

    m_bMeleeweapons.gameObject.SetActive(false);
    if ((GameMode.GetGameMode() == GameMode.MODE.CHALLANGE)
      || (GameMode.GetGameMode() == GameMode.MODE.DESTROY))
    {
      m_bMeleeweaponsMedieval.gameObject.SetActive(true);
    }
    else
    {
      m_bOther.gameObject.SetActive(true);
    }

    m_meleeweapons.SetActive(true);
    m_categoryName.text = Localization.GetText("melee");

    UISounds.PlayGuiCategory();
    ShowMeleeWeaponsBlink();
  }

  /// <summary>
  /// In the sandbox cycle this follows ShowMelee and hands on to the "other" tab.
  /// </summary>
  public void ShowMeleeMedieval()
  {
    m_grid.TrySellSelectedWeapon();

    HideAllWeaponsTabs();
    m_bMeleeweaponsMedieval.gameObject.SetActive(false);
    m_bOther.gameObject.SetActive(true);

    m_meleeMedieval.SetActive(true);
    m_categoryName.text = Localization.GetText("melee");

    UISounds.PlayGuiCategory();
    ShowMeleeWeaponsBlink();
  }

  public void ShowExplosives()
  {
    m_grid.TrySellSelectedWeapon();

    HideAllWeaponsTabs();

    m_bExplosives.gameObject.SetActive(false);
    if ((GameMode.GetGameMode() == GameMode.MODE.CHALLANGE)
      || (GameMode.GetGameMode() == GameMode.MODE.DESTROY))
    {
      m_bExplosivesMedieval.gameObject.SetActive(true);
    }
    else
    {
      m_bFireguns.gameObject.SetActive(true);
    }

    m_explosives.SetActive(true);
    m_categoryName.text = Localization.GetText("explotions");

    UISounds.PlayGuiCategory();
    ShowExplosivesBlink();
  }

  /// <summary>
  /// Follows ShowExplosives in the sandbox cycle and leads to the fireguns tab.
  /// </summary>
  public void ShowExplosivesMedieval()
  {
    m_grid.TrySellSelectedWeapon();

    HideAllWeaponsTabs();
    m_bExplosivesMedieval.gameObject.SetActive(false);
    m_bFireguns.gameObject.SetActive(true);

    m_explosivesMedieval.SetActive(true);
    m_categoryName.text = Localization.GetText("explotions");
  
    UISounds.PlayGuiCategory();
    ShowExplosivesBlink();
  }

  public void ShowOther()
  {
    m_grid.TrySellSelectedWeapon();

    HideAllWeaponsTabs();

    m_bOther.gameObject.SetActive(false);
    m_bOther2.gameObject.SetActive(true);

    m_other.SetActive(true);
    m_categoryName.text = Localization.GetText("miscellaneous");

    UISounds.PlayGuiCategory();
    ShowOtherWeaponsBlink();
  }

  /// <summary>
  /// Outside sandbox this closes the cycle back to explosives. In sandbox it continues to the
  /// medieval "other" tab.
  /// </summary>
  public void ShowOther2()
  {
    m_grid.TrySellSelectedWeapon();

    HideAllWeaponsTabs();

    m_bOther2.gameObject.SetActive(false);
    m_other2.SetActive(true);

    if ((GameMode.GetGameMode() == GameMode.MODE.CHALLANGE)
      || (GameMode.GetGameMode() == GameMode.MODE.DESTROY))
    {
      m_bOtherMedieval.gameObject.SetActive(true);
    }
    else
    {
      m_bExplosives.gameObject.SetActive(true);
    }
    
    m_categoryName.text = Localization.GetText("miscellaneous");

    UISounds.PlayGuiCategory();
    ShowOther2WeaponsBlink();
  }

  public void ShowOtherMedieval()
  {
    m_grid.TrySellSelectedWeapon();

    HideAllWeaponsTabs();

    m_bOtherMedieval.gameObject.SetActive(false);
    m_bOtherMedieval2.gameObject.SetActive(true);

    m_otherMedieval.SetActive(true);
    m_categoryName.text = Localization.GetText("miscellaneous");

    UISounds.PlayGuiCategory();
    ShowOtherMedievalBlink();
  }

  /// <summary>
  /// Last tab of the sandbox cycle. It activates the explosives button, so the cycle restarts.
  /// </summary>
  public void ShowOtherMedieval2()
  {
    m_grid.TrySellSelectedWeapon();

    HideAllWeaponsTabs();

    m_bOtherMedieval2.gameObject.SetActive(false);
    m_bExplosives.gameObject.SetActive(true);

    m_otherMedieval2.SetActive(true);
    m_categoryName.text = Localization.GetText("miscellaneous");

    UISounds.PlayGuiCategory();
    ShowOtherMedievalBlink();
  }

  public void ShowFiregunsMedieval()
  {
    m_grid.TrySellSelectedWeapon();

    HideAllWeaponsTabs();

    m_bFiregunsMedieval.gameObject.SetActive(false);
    m_bMeleeweapons.gameObject.SetActive(true);

    m_firegunsMedieval.SetActive(true);
    m_categoryName.text = Localization.GetText("fireguns");

    UISounds.PlayGuiCategory();
    ShowFiregunsMedievalBlink();
  }

  /// <summary>
  /// Marks the id unlocked and refreshes buttons. The unlock is persisted to GameSave only outside
  /// sandbox and DESTROY. newWeaponBlink becomes addBlink, so a button that was disabled before
  /// this call will blink.
  /// </summary>
  public void OpenWeapon(int id, bool newWeaponBlink = true)
  {
    m_gunsOpened[id] = true;

    if (!GameMode.GetInSandbox() && GameMode.GetGameMode() != GameMode.MODE.DESTROY)
    {
      GameSave.OpenStoryWeapon(id);
    }

    UpdateOpenedWeapons(true, newWeaponBlink);
  }

  /// <summary>
  /// Maps a weapon id to its localization key. An id with no case returns an empty string, and
  /// several lab variants share their base weapon's key.
  /// </summary>
  public string GetWeaponNameById(int id)
  {
    string name = string.Empty;
    switch (id)
    {
      case ATT.MINE:
        name = Localization.GetText("mine");
        break;
      case ATT.SPRING:
        name = Localization.GetText("spring");
        break;
      case ATT.SPRING_L:
        name = Localization.GetText("spring_l");
        break;
      case ATT.SPRING_R:
        name = Localization.GetText("spring_r");
        break;
      case ATT.CROSSBOW:
        name = Localization.GetText("crossbow");
        break;
      case ATT.MINIGUN_SLOWDOWN:
        name = Localization.GetText("minigun");
        break;
      case ATT.REVOLVER:
        name = Localization.GetText("gun");
        break;
      case ATT.GRAVITY_GUN:
        name = Localization.GetText("gravity_gun");
        break;
      case ATT.TELEPORT:
      case ATT.TELEPORT_LAB:
        name = Localization.GetText("teleport");
        break;
      case ATT.AXE:
        name = Localization.GetText("axe");
        break;
      case ATT.SAW:
        name = Localization.GetText("saw");
        break;
      case ATT.BLOCK:
        name = Localization.GetText("block");
        break;
      case ATT.HOOK:
        name = Localization.GetText("hook");
        break;
      case ATT.LIGHTNING:
        name = Localization.GetText("lightning");
        break;
      case ATT.FIREGUN:
        name = Localization.GetText("firegun");
        break;
      case ATT.ROCKET:
        name = Localization.GetText("rocket");
        break;
      case ATT.SPIKE:
        name = Localization.GetText("stake");
        break;
      case ATT.BARREL:
        name = Localization.GetText("barrel");
        break;
      case ATT.SHOTGUN:
        name = Localization.GetText("shotgun");
        break;
      case ATT.WATER:
        name = Localization.GetText("water");
        break;
      case ATT.DISCO_BALL:
        name = Localization.GetText("disco");
        break;
      case ATT.SAWGUN:
        name = Localization.GetText("sawgun");
        break;
      case ATT.DEATH_RAY:
        name = Localization.GetText("deathray");
        break;
      case ATT.SPIKE_EXPLOSIVE:
        name = Localization.GetText("spike");
        break;
      case ATT.BLACKHOLE:
        name = Localization.GetText("blackhole");
        break;
      case ATT.LASER:
        name = Localization.GetText("laser");
        break;
      case ATT.ZEROGRAVITY:
        name = Localization.GetText("zero_gravity");
        break;
      case ATT.GRANATOMET:
        name = Localization.GetText("granatomet");
        break;
      case ATT.ACIDLAUNCHER:
        name = Localization.GetText("acid");
        break;
      case ATT.MONSTROLAUNCHER:
        name = Localization.GetText("monstro");
        break;
      case ATT.ICEGUN:
        name = Localization.GetText("icegun");
        break;
      case ATT.LASER_SMALL:
        name = Localization.GetText("mini_laser");
        break;
      case ATT.GUILLOTINE:
        name = Localization.GetText("guillotine");
        break;
      case ATT.FORCE_FIELD:
        name = Localization.GetText("m_gravity");
        break;
      case ATT.WHEEL:
        name = Localization.GetText("wheel");
        break;
      case ATT.FAT_AXE:
        name = Localization.GetText("m_axe");
        break;
      case ATT.SCALE_SMALL:
        name = Localization.GetText("m_scale_small");
        break;
      case ATT.SCALE_BIG:
        name = Localization.GetText("m_scale_big");
        break;
      case ATT.BALLISTA:
        name = Localization.GetText("m_arbalet");
        break;
      case ATT.SPEAR:
        name = Localization.GetText("m_spear");
        break;
      case ATT.ARROW_GOBLIN:
        name = Localization.GetText("m_goblin");
        break;
      case ATT.SAW_TILE:
        name = Localization.GetText("m_saw_tile");
        break;
      case ATT.FINGER:
        name = Localization.GetText("m_hand");
        break;
      case ATT.DRAGON_FIRE:
        name = Localization.GetText("m_dragon_fire");
        break;
      case ATT.DRAGON_FROST:
        name = Localization.GetText("m_dragon_frost");
        break;
      case ATT.SAW_LAB:
        name = Localization.GetText("saw");
        break;
      case ATT.BLOCK_LAB:
        name = Localization.GetText("m_block");
        break;
      case ATT.SPRING_LAB:
        name = Localization.GetText("spring");
        break;
      case ATT.SPRING_LAB_L:
        name = Localization.GetText("spring_l");
        break;
      case ATT.SPRING_LAB_R:
        name = Localization.GetText("spring_r");
        break;
      case ATT.HOOK_STATIC_LAB:
        name = Localization.GetText("m_hook_static");
        break;
      case ATT.MINE_LAB:
        name = Localization.GetText("m_mine");
        break;
      case ATT.SPIDER_WEB_LAB:
        name = Localization.GetText("m_spider_web");
        break;
      case ATT.ROBIN_HAY_LAB:
        name = Localization.GetText("m_hay");
        break;
      case ATT.FISH_LAB:
        name = Localization.GetText("m_fish");
        break;
      case ATT.MINIGUN_LAB:
        name = Localization.GetText("m_minigan");
        break;
      case ATT.SHEEP_LAB:
        name = Localization.GetText("m_sheep");
        break;
      case ATT.TESLA_COIL_LAB:
        name = Localization.GetText("m_tesla");
        break;
      case ATT.MADMAN:
        name = Localization.GetText("m_center_spear");
        break;
    }

    return name;
  }

  /// <summary>
  /// Hiding the start button also hides the clear button, which closes the clear-zones panel.
  /// ShowStartGame shows the clear button again but does not reopen the panel.
  /// </summary>
  public void HideStartGame()
  {
    m_startGameAnim.SetBool("hiden", true);
    HideClearButton();
  }

  public void ShowStartGame()
  {
    m_startGameAnim.SetBool("hiden", false);
    ShowClearButton();
  }

  public void HideClearButton()
  {
    HideClearZones();

    m_clearAnim.SetBool("hiden", true);
  }

  public void ShowClearButton()
  {
    m_clearAnim.SetBool("hiden", false);
  }

  public void NoMoneyBlink()
  {
    m_weaponInfo.GetComponent<Animator>().SetTrigger("no_money");
  }

  /// <summary>
  /// The id must be below the length of m_gunsOpened.
  /// </summary>
  public bool IsWeaponOpened(int id)
  {
    return m_gunsOpened[id];
  }

  /// <summary>
  /// Clears the flag, then recomputes four category indicators with onlyCheckCategoryButton true. A
  /// category button stops blinking once none of its children is flagged, while child animators are
  /// not touched here.
  /// </summary>
  public void DontBlinkAsNewAnymore(int id)
  {
    m_gunsNeedToBlink[id] = false;

    ShowExplosivesBlink(true);
    ShowFiregunsBlink(true);
    ShowMeleeWeaponsBlink(true);
    ShowOtherWeaponsBlink(true);
  }

  /// <summary>
  /// When Init has not cached the panels, it looks them up directly under this transform. Only HOOK
  /// and MONSTROLAUNCHER are handled, and other types change nothing.
  /// </summary>
  public void EnableButton(int _type, bool _val)
  {
    if (m_meleeweapons == null)
      m_meleeweapons = transform.Find("meleeweapons").gameObject;
    if (m_other == null)
      m_other = transform.Find("other").gameObject;

    switch (_type)
    {
      case ATT.HOOK:
        {
          GameObject go_button = m_meleeweapons.transform.Find("b_hook").gameObject;
          go_button.GetComponent<Button>().interactable = _val;
          go_button.GetComponent<Button>().OnPointerExit(null);
        }
        break;
      case ATT.MONSTROLAUNCHER:
        {
          GameObject go_button = m_other.transform.Find("b_monstro").gameObject;
          go_button.GetComponent<Button>().interactable = _val;
          go_button.GetComponent<Button>().OnPointerExit(null);
        }
        break;
    }
  }

  /// <summary>
  /// Negative counts are ignored. Lookups use the "lab" root unless the mode is MEDIEVAL, and
  /// labels are written only outside MEDIEVAL. The teleport label shows half the count by integer
  /// division: 6 shows "3" and 5 shows "2". The disco case uses m_other2 without a fallback lookup,
  /// so it needs Init.
  /// </summary>
  public void SetCountWeapon(int _type, int _count)
  {
    if (_count < 0)
      return;

    string title = "lab";

    if (GameMode.GetGameMode() == GameMode.MODE.MEDIEVAL)
    {
      title = "medieval";
    }

    if (m_meleeweapons == null)
      m_meleeweapons = transform.Find(title + "/meleeweapons").gameObject;
    if (m_other == null)
      m_other = transform.Find(title + "/other").gameObject;

    if (GameMode.GetGameMode() != GameMode.MODE.MEDIEVAL)
    {
      switch (_type)
      {
        case ATT.HOOK:
          GameObject hookCounterText = m_meleeweapons.transform.Find("b_hook").Find("count").Find("text").gameObject;
          hookCounterText.GetComponent<Text>().text = _count.ToString();
          break;
        case ATT.BLOCK:
          GameObject blockCounterText = m_other.transform.Find("b_block").Find("count").Find("text").gameObject;
          blockCounterText.GetComponent<Text>().text = _count.ToString();
          break;
        case ATT.TELEPORT:
          GameObject teleportCounterText = m_other.transform.Find("b_teleport").Find("count").Find("text").gameObject;
          teleportCounterText.GetComponent<Text>().text = (_count / 2).ToString();
          break;
        case ATT.DISCO_BALL:
          GameObject discoCounterText = m_other2.transform.Find("b_discoBall/count/text").gameObject;
          discoCounterText.GetComponent<Text>().text = _count.ToString();
          break;
        case ATT.MONSTROLAUNCHER:
          GameObject monstroCounterText = m_other.transform.Find("b_monstro/count/text").gameObject;
          monstroCounterText.GetComponent<Text>().text = _count.ToString();
          break;
      }
    }
  }

  /// <summary>
  /// Picks the counter animator for the type. Unknown types return without change. "showing" is
  /// written only when it differs, so an unchanged value does not reset the animator parameter.
  /// </summary>
  public void ShowCounter(int _type, bool _val)
  {
    Animator animator = null;
    switch (_type)
    {
      case ATT.HOOK:
        animator = m_meleeweapons.transform.Find("b_hook").Find("count").gameObject.GetComponent<Animator>();
        break;
      case ATT.BLOCK:
        animator = m_other.transform.Find("b_block").Find("count").gameObject.GetComponent<Animator>();
        break;
      case ATT.TELEPORT:
        animator = m_other.transform.Find("b_teleport").Find("count").gameObject.GetComponent<Animator>();
        break;
      case ATT.DISCO_BALL:
        animator = m_other2.transform.Find("b_discoBall").Find("count").gameObject.GetComponent<Animator>();
        break;
      case ATT.MONSTROLAUNCHER:
        animator = m_other.transform.Find("b_monstro").Find("count").gameObject.GetComponent<Animator>();
        break;
    }

    if (animator == null)
      return;

    if (animator.GetBool("showing") != _val)
      animator.SetBool("showing", _val);
  }

  /// <summary>
  /// Returns the live array itself, so writes by a caller change this component's unlock state.
  /// </summary>
  public bool[] GetOpenedWeapons()
  {
    return m_gunsOpened;
  }

  /// <summary>
  /// Called from Init only in DESTROY mode.
  /// </summary>
  void PrepareDesertMode()
  {
    m_clearZonesPanel.transform.Find("Clear_walls").gameObject.SetActive(false);
    m_clearZonesPanel.transform.Find("Clear_ceiling").gameObject.SetActive(false);
  }

  void OnEnable()
  {

  }

  void OnDisable()
  {

  }

  /// <summary>
  /// Looks up GUIManager on "Canvas" on every call. Dungeon modes refresh the dungeon upgrades GUI,
  /// and all others the regular upgrades GUI.
  /// </summary>
  void UpdateButtonsLock()
  {
    if (GameMode.IsDungeonMode())
      GameObject.Find("Canvas").GetComponent<GUIManager>().GetDungeonUpgradesGUI().UpdateDungeonButtonsLocks();
    else
      GameObject.Find("Canvas").GetComponent<GUIManager>().GetUpgradesGUI().UpdateButtonsLocks();
  }

  /// <summary>
  /// Collects every non-null category panel in a fixed order. Outside sandbox the medieval-variant
  /// entries are skipped because they were never looked up.
  /// </summary>
  public List<GameObject> GetButtonsHolders()
  {
    List<GameObject> holders = new List<GameObject>();
    if (m_explosives != null)
      holders.Add(m_explosives);
    if (m_explosivesMedieval != null)
      holders.Add(m_explosivesMedieval);
    if (m_fireguns != null)
      holders.Add(m_fireguns);
    if (m_firegunsMedieval != null)
      holders.Add(m_firegunsMedieval);
    if (m_meleeweapons != null)
      holders.Add(m_meleeweapons);
    if (m_meleeMedieval != null)
      holders.Add(m_meleeMedieval);
    if (m_other != null)
      holders.Add(m_other);
    if (m_other2 != null)
      holders.Add(m_other2);
    if (m_otherMedieval != null)
      holders.Add(m_otherMedieval);
    if (m_otherMedieval2 != null)
      holders.Add(m_otherMedieval2);

    return holders;
  }

  /// <summary>
  /// The start button's animator object also carries the StartGameButton component that owns the
  /// effects.
  /// </summary>
  public void SetStartGameButtonFXVisibility(bool flag)
  {
    m_startGameAnim.GetComponent<StartGameButton>().SetFXVisibility(flag);
  }

  /// <summary>
  /// Ignored while the delay is non-negative. Otherwise the highlight is reparented under the given
  /// button at a local offset of 125 units on y, then shown.
  /// </summary>
  public void ShowWeaponButtonSelection(Transform t)
  {
    if (m_weaponSelectionDelay < 0)
    {
      m_weaponSelection.transform.parent = t;
      m_weaponSelection.transform.localPosition = new Vector3(0f, 125f, 0f);

      m_weaponSelection.gameObject.SetActive(true);
    }
  }

  /// <summary>
  /// Setting the delay to 2 blocks ShowWeaponButtonSelection until Update has decremented it past
  /// zero. Trace: 2, 1, 0, -1, so showing is allowed again after the third Update. The highlight
  /// goes back under this transform before being hidden.
  /// </summary>
  public void HideWeaponButtonSelection()
  {
    m_weaponSelectionDelay = 2;

    m_weaponSelection.transform.parent = transform;
    m_weaponSelection.gameObject.SetActive(false);
  }

  /// <summary>
  /// The delay is clamped at -1 so it never keeps falling. From the initial 0, the first Update
  /// makes showing possible.
  /// </summary>
  private void Update()
  {
    --m_weaponSelectionDelay;
    if (m_weaponSelectionDelay < 0)
    {
      m_weaponSelectionDelay = -1;
    }
  }

  /// <summary>
  /// Both arrays are indexed directly by weapon id, so every id passed to or read by this class
  /// must be below their length.
  /// </summary>
  private bool[] m_gunsOpened = new bool[71];
  private bool[] m_gunsNeedToBlink = new bool[71];

  Button m_bFireguns;
  Button m_bExplosives;
  Button m_bExplosivesMedieval;
  Button m_bMeleeweapons;
  Button m_bMeleeweaponsMedieval;
  Button m_bOther;
  Button m_bOther2;
  Button m_bFiregunsMedieval;
  Button m_bOtherMedieval;
  Button m_bOtherMedieval2;

  WeaponInfo m_weaponInfo;

  Text m_categoryName;
  Animator m_categoryInfoAnim;

  Button m_disco;
  Button m_dragonFire;
  Button m_dragonFrost;

  Text m_countMobileStarts;

  Transform m_weaponSelection;
  /// <summary>
  /// Counts Update calls. A negative value means the selection highlight may be shown.
  /// </summary>
  int m_weaponSelectionDelay = 0;

  PlacementGrid m_grid;
}
