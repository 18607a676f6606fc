/*
 * Holds one character skin's sprite sets, all assigned in the Unity inspector: body-part sprites,
 * ice and shock decals, damage overlays for bullets, blades, fire and acid, weapon sprite lists
 * and fatality extras. Callers ask for body-part art with an integer part code and a second index
 * into the matching list. Weapon and fatality sprites come through parameterless getters or small
 * id switches. Nothing here changes the serialized data after load, and no method depends on
 * another having been called first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The part codes shared by GetIce, GetShockDecal, GetShock, GetSprite and the three damage getters
/// are 1 for head, 2 and 3 for the left hand lists 0 and 1, 4 and 5 for the right hand lists 0 and
/// 1, 6 to 8 for body lists 0 to 2, 9 and 10 for the left leg lists 0 and 1, and 11 and 12 for the
/// right leg lists 0 and 1.
/// </summary>
public class Skin : MonoBehaviour
{
	/// <summary>
	/// Set only in the inspector and read back through the type property; no code in this class
	/// assigns it.
	/// </summary>
	[SerializeField]
	private SkinEnum m_type;

	/// <summary>
	/// The spacing and header attributes stack onto m_skin, the next field, which the skin property
	/// at the end of the class returns.
	/// </summary>
	[Space(20)]
	[Header("Skin")]

	[SerializeField]
	private GameObject m_skin;

	#region decal & ice
	/// <summary>
	/// Each ice slot holds a single sprite rather than a list, so GetIce ignores any level and
	/// returns the sprite or null.
	/// </summary>
	[Header("Ice")]

	[SerializeField]
	private Sprite m_headIce;

	[Space(10)]
	[SerializeField]
	private Sprite m_bodyIce0;
	[SerializeField]
	private Sprite m_bodyIce1;
	[SerializeField]
	private Sprite m_bodyIce2;

	[Space(10)]
	[SerializeField]
	private Sprite m_handIceL0;
	[SerializeField]
	private Sprite m_handIceL1;
	[Space(5)]
	[SerializeField]
	private Sprite m_handIceR0;
	[SerializeField]
	private Sprite m_handIceR1;

	[Space(10)]
	[SerializeField]
	private Sprite m_legIceL0;
	[SerializeField]
	private Sprite m_legIceL1;
	[Space(5)]
	[SerializeField]
	private Sprite m_legIceR0;
	[SerializeField]
	private Sprite m_legIceR1;


	/// <summary>
	/// The body has only one shock decal, so GetShockDecal maps code 6 to it, while codes 7 and 8
	/// fall to its default branch and return null.
	/// </summary>
	[Header("ShockDecal")]
	[SerializeField]
	private Sprite m_headShockDecal;

	[Space(10)]
	[SerializeField]
	private Sprite m_bodyShockDecal;

	[Space(10)]
	[SerializeField]
	private Sprite m_handShockDecalL0;
	[SerializeField]
	private Sprite m_handShockDecalL1;
	[Space(5)]
	[SerializeField]
	private Sprite m_handShockDecalR0;
	[SerializeField]
	private Sprite m_handShockDecalR1;

	[Space(10)]
	[SerializeField]
	private Sprite m_legShockDecalL0;
	[SerializeField]
	private Sprite m_legShockDecalL1;
	[Space(5)]
	[SerializeField]
	private Sprite m_legShockDecalR0;
	[SerializeField]
	private Sprite m_legShockDecalR1;
	#endregion

	/// <summary>
	/// Returned by GetStakealitySpikes, not by any Spikality getter, even though it is declared
	/// next to the Spikality region.
	/// </summary>
	[SerializeField]
	private Sprite m_spikes;

	#region Spikality sprite
	[Header("Spikality sprite")]

	[SerializeField]
	private Sprite m_wordSprite;

	/// <summary>
	/// Returned unchanged by GetWheelalityBlood; its tint is held separately in
	/// m_wheelalityBloodColor.
	/// </summary>
	[SerializeField]
	private Sprite m_wheelalityBlood;
	#endregion

	#region skin sprites
	/// <summary>
	/// Every attribute from here to the next field, both headers included, applies to m_head. The
	/// list initializers give a new component empty, non-null lists until the inspector fills them.
	/// </summary>
	[Space(20)]
	[SerializeField]
	[Header("Sprites")]

	#region Skin Main
	[Header("MAIN SKIN")]

	private List<Sprite> m_head = new List<Sprite>();

	/// <summary>
	/// GetSprite indexes these lists by its second argument, so GetSprite(7, 2) returns element 2
	/// of m_body1, and each list must be long enough for every level a caller may pass.
	/// </summary>
	[Space(10)]
	[SerializeField]
	private List<Sprite> m_body0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_body1 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_body2 = new List<Sprite>();

	[Space(10)]
	[SerializeField]
	private List<Sprite> m_handL0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_handL1 = new List<Sprite>();
	[Space(5)]
	[SerializeField]
	private List<Sprite> m_handR0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_handR1 = new List<Sprite>();

	[Space(10)]
	[SerializeField]
	private List<Sprite> m_legL0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_legL1 = new List<Sprite>();
	[Space(5)]
	[SerializeField]
	private List<Sprite> m_legR0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_legR1 = new List<Sprite>();

	/// <summary>
	/// Emotions have no part code and are reachable only through the emotions property.
	/// </summary>
	[Space(10)]
	[SerializeField]
	private List<Sprite> m_emotions = new List<Sprite>();
	#endregion

	#region Main shock
	/// <summary>
	/// GetShock reads these twelve lists with the same part codes and direct indexing used by
	/// GetSprite.
	/// </summary>
	[SerializeField]
	[Header("Shock")]

	private List<Sprite> m_headShock = new List<Sprite>();

	[Space(10)]
	[SerializeField]
	private List<Sprite> m_bodyShock0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bodyShock1 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bodyShock2 = new List<Sprite>();

	[SerializeField]
	[Space(10)]
	private List<Sprite> m_handShockL0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_handShockL1 = new List<Sprite>();
	[Space(5)]
	[SerializeField]
	private List<Sprite> m_handShockR0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_handShockR1 = new List<Sprite>();

	[SerializeField]
	[Space(10)]
	private List<Sprite> m_legShockL0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_legShockL1 = new List<Sprite>();
	[Space(5)]
	[SerializeField]
	private List<Sprite> m_legShockR0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_legShockR1 = new List<Sprite>();
	#endregion
	#endregion

	#region Damages
	/// <summary>
	/// These header attributes and the Bullets headers below all attach to m_bulletsHead, the first
	/// serialized field after them. GetBulletSprite reads this group.
	/// </summary>
	[Space(10)]
	[Header("Damages")]

	#region Bullets
	[Header("Bullets")]
	[Header("--------------------------------------------------------------------------------")]

	[SerializeField]
	private List<Sprite> m_bulletsHead = new List<Sprite>();

	[Space(10)]
	[SerializeField]
	private List<Sprite> m_bulletsBody0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bulletsBody1 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bulletsBody2 = new List<Sprite>();

	[SerializeField]
	[Space(10)]
	private List<Sprite> m_bulletsHandL0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bulletsHandL1 = new List<Sprite>();
	[Space(5)]
	[SerializeField]
	private List<Sprite> m_bulletsHandR0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bulletsHandR1 = new List<Sprite>();

	[SerializeField]
	[Space(10)]
	private List<Sprite> m_bulletsLegL0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bulletsLegL1 = new List<Sprite>();
	[Space(5)]
	[SerializeField]
	private List<Sprite> m_bulletsLegR0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bulletsLegR1 = new List<Sprite>();
	#endregion

	#region Blades
	/// <summary>
	/// GetBladeSprite indexes this group by part code the same way as the bullet lists.
	/// </summary>
	[Header("Blades")]
	[SerializeField]
	[Space(10)]
	private List<Sprite> m_bladesHead = new List<Sprite>();

	[Space(10)]
	[SerializeField]
	private List<Sprite> m_bladesBody0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bladesBody1 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bladesBody2 = new List<Sprite>();

	[SerializeField]
	[Space(10)]
	private List<Sprite> m_bladesHandL0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bladesHandL1 = new List<Sprite>();
	[Space(5)]
	[SerializeField]
	private List<Sprite> m_bladesHandR0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bladesHandR1 = new List<Sprite>();

	[SerializeField]
	[Space(10)]
	private List<Sprite> m_bladesLegL0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bladesLegL1 = new List<Sprite>();
	[Space(5)]
	[SerializeField]
	private List<Sprite> m_bladesLegR0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_bladesLegR1 = new List<Sprite>();
	#endregion

	#region Fire
	/// <summary>
	/// GetFireSprite reads this group with the same code-to-list mapping.
	/// </summary>
	[Space(10)]
	[Header("--------------------------------------------------------------------------------")]
	[Header("Fire")]

	[SerializeField]
	private List<Sprite> m_fireHead = new List<Sprite>();

	[Space(10)]
	[SerializeField]
	private List<Sprite> m_fireBody0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_fireBody1 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_fireBody2 = new List<Sprite>();

	[SerializeField]
	[Space(10)]
	private List<Sprite> m_fireHandL0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_fireHandL1 = new List<Sprite>();
	[Space(5)]
	[SerializeField]
	private List<Sprite> m_fireHandR0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_fireHandR1 = new List<Sprite>();

	[SerializeField]
	[Space(10)]
	private List<Sprite> m_fireLegL0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_fireLegL1 = new List<Sprite>();
	[Space(5)]
	[SerializeField]
	private List<Sprite> m_fireLegR0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_fireLegR1 = new List<Sprite>();
	#endregion

	/// <summary>
	/// Exposed through the bloodColor property. It has no initializer, so unless the inspector sets
	/// it, the value is default(Color), which is zero in all four channels.
	/// </summary>
	[Space(20)]
	[Header("--------------------------------------------------------------------------------")]

	[SerializeField]
	private Color m_bloodColor;
	#endregion

	#region Weapon sprites
	/// <summary>
	/// Weapon lists are fetched whole by their getters, not indexed by part code, so callers decide
	/// how to step through the frames.
	/// </summary>
	[Header("--------------------------------------------------------------------------------")]
	[Header("WEAPON")]
	[Header("--------------------------------------------------------------------------------")]

	#region Spring
	[Header("Spring sprites")]

	[SerializeField]
	private List<Sprite> m_spring0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_spring1 = new List<Sprite>();
	#endregion

	#region Stake
	[Header("--------------------------------------------------------------------------------")]
	[Header("Stake sprites")]

	[SerializeField]
	private List<Sprite> m_stake0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_stake1 = new List<Sprite>();
	#endregion

	#region Spike
	[Header("--------------------------------------------------------------------------------")]
	[Header("Spike sprites")]

	[SerializeField]
	private List<Sprite> m_spike = new List<Sprite>();
	#endregion

	#region Axe
	[Header("--------------------------------------------------------------------------------")]
	[Header("Axe sprites")]

	[SerializeField]
	private List<Sprite> m_axe0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_axe1 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_axe2 = new List<Sprite>();
	#endregion

	#region Broken Blade
	[Header("Broken blade sprites")]
	[Header("--------------------------------------------------------------------------------")]

	[SerializeField]
	private List<Sprite> m_brokenBlade = new List<Sprite>();
	#endregion

	#region Saw
	[Header("--------------------------------------------------------------------------------")]
	[Header("Saw sprites")]

	[SerializeField]
	private List<Sprite> m_saw0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_saw1 = new List<Sprite>();
	#endregion

	#region Dungeon Weapon
	/// <summary>
	/// The headers stack onto m_sawDungeon, which GetDungeonSawSprites returns. The base list
	/// beside it has its own getter.
	/// </summary>
	[Header("--------------------------------------------------------------------------------")]

	[SerializeField]
	[Header("Dungeon saw sprites")]
	[Header("DUNGEON")]
	[Header("--------------------------------------------------------------------------------")]
	private List<Sprite> m_sawDungeon = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_sawDungeonBase = new List<Sprite>();
	#endregion

	#region Spear
	[Header("--------------------------------------------------------------------------------")]
	[Header("Spear")]

	[SerializeField]
	private List<Sprite> m_dungeonSpear = new List<Sprite>();
	/// <summary>
	/// The pitchfork lists are separate serialized fields with separate getters, with no index
	/// mapping between them.
	/// </summary>
	[SerializeField]
	private List<Sprite> m_dungeonPitchfork2 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_dungeonPitchfork4 = new List<Sprite>();
	#endregion

	#region Wheel
	[SerializeField]
	[Header("Wheel")]
	[Header("--------------------------------------------------------------------------------")]

	private List<Sprite> m_dungeonWheel = new List<Sprite>();
	#endregion

	#region Axe
	[SerializeField]
	[Header("--------------------------------------------------------------------------------")]
	[Header("Axe")]

	private List<Sprite> m_dungeonAxeBlade0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_dungeonAxeBlade1 = new List<Sprite>();

	[SerializeField]
	private List<Sprite> m_dungeonAxeHandle0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_dungeonAxeHandle1 = new List<Sprite>();
	#endregion

	#region Guillotine
	[Header("--------------------------------------------------------------------------------")]

	[SerializeField]
	[Header("Guillotine")]
	private List<Sprite> m_dungeonGuillotineBase = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_dungeonGuillotineBaseFront = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_dungeonGuillotineBlade = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_dungeonGuillotineWood = new List<Sprite>();
	#endregion

	#region Medieval
	#region  Spring
	[SerializeField]
	[Header("Spring")]
	[Header("--------------------------------------------------------------------------------")]
	private List<Sprite> m_medieval_spring0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_medieval_spring1 = new List<Sprite>();
	#endregion

	#region Hay
	/// <summary>
	/// m_dungeonHay is read in fixed slices of three by GetDungeonHaySprites, so its length should
	/// be a multiple of three covering every index in use. The base list is returned whole.
	/// </summary>
	[Header("--------------------------------------------------------------------------------")]
	[Header("Hay")]

	[SerializeField]
	private List<Sprite> m_dungeonHay = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_dungeonHayBase = new List<Sprite>();
	#endregion

	#region Spiked Ball

	/// <summary>
	/// Mace base and spike lists are returned separately by GetMaceBaseSprites and
	/// GetMaceSpikeSprites.
	/// </summary>
	[SerializeField]
	[Header("Mace")]
	[Header("--------------------------------------------------------------------------------")]
	private List<Sprite> m_maceBase = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_maceSpike = new List<Sprite>();

	/// <summary>
	/// The FATALITY and Maceality headers attach to this field, which GetMacealityBlood returns.
	/// </summary>
	[SerializeField]
	[Header("Maceality sprites")]
	[Header("--------------------------------------------------------------------------------")]
	[Header("FATALITY")]
	[Header("--------------------------------------------------------------------------------")]
	private List<Sprite> m_macealityBlood = new List<Sprite>();

	#endregion

	#endregion

	#endregion

	#region Specific fatality sprites	
	/// <summary>
	/// The floor and blade blood lists are returned whole by GetBladealityFloorBlood and
	/// GetBladealityBladeBlood.
	/// </summary>
	[SerializeField]
	[Header("Bladeality sprites")]
	private List<Sprite> m_bladealityFloorBlood = new List<Sprite>();

	[SerializeField]
	private List<Sprite> m_bladealityBladeBlood = new List<Sprite>();
	#endregion

	#region Poison
	/// <summary>
	/// Only body lists exist for acid, so GetAcidSprite accepts part codes 6 to 8 only.
	/// </summary>
	[Header("Poisonality sprite")]
	[SerializeField]
	private List<Sprite> m_poisonSpriteInAcidBody0 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_poisonSpriteInAcidBody1 = new List<Sprite>();
	[SerializeField]
	private List<Sprite> m_poisonSpriteInAcidBody2 = new List<Sprite>();
	#endregion

	#region Laser
	/// <summary>
	/// Returned as a whole list by GetLaseralityParts.
	/// </summary>
	[SerializeField]
	[Header("Laserality sprite")]
	private List<Sprite> m_laseralityParts = new List<Sprite>();
	#endregion

	#region Stake
	/// <summary>
	/// Returned by GetStakealityParts; the single spike sprite for the same effect is m_spikes.
	/// </summary>
	[Header("Stakeality sprite")]
	[SerializeField]
	private List<Sprite> m_stakealityParts = new List<Sprite>();
	#endregion

	#region Wheelality
	/// <summary>
	/// Initialized to white so the color stays visible until the inspector sets it.
	/// GetWheelalityBloodColor returns it as is.
	/// </summary>
	[SerializeField]
	[Header("Wheelality")]
	private Color m_wheelalityBloodColor = Color.white;
	#endregion

	/// <summary>
	/// Read-only view of the inspector-assigned skin kind.
	/// </summary>
	public SkinEnum type
	{
		get { return m_type; }
	}

	/// <summary>
	/// This property and the body, leg and arm properties below return the serialized lists
	/// themselves, so a caller that adds or removes items changes this component's data.
	/// </summary>
	public List<Sprite> head
	{
		get { return m_head; }
	}

	public List<Sprite> body0
	{
		get { return m_body0; }
	}
	public List<Sprite> body1
	{
		get { return m_body1; }
	}
	public List<Sprite> body2
	{
		get { return m_body2; }
	}

	public List<Sprite> legL0
	{
		get { return m_legL0; }
	}
	public List<Sprite> legL1
	{
		get { return m_legL1; }
	}

	public List<Sprite> legR0
	{
		get { return m_legR0; }
	}
	public List<Sprite> legR1
	{
		get { return m_legR1; }
	}

	/// <summary>
	/// The arm properties return the m_hand lists; GetSprite uses these names for codes 2 to 5.
	/// </summary>
	public List<Sprite> armL0
	{
		get { return m_handL0; }
	}
	public List<Sprite> armL1
	{
		get { return m_handL1; }
	}

	public List<Sprite> armR0
	{
		get { return m_handR0; }
	}
	public List<Sprite> armR1
	{
		get { return m_handR1; }
	}

	public List<Sprite> emotions
	{
		get { return m_emotions; }
	}

	/// <summary>
	/// Returns the color field by value.
	/// </summary>
	public Color bloodColor
	{
		get { return m_bloodColor; }
	}

	/// <summary>
	/// Maps a part code to its single ice sprite. Any code outside 1 to 12 returns null, so callers
	/// must handle a null result.
	/// </summary>
	public Sprite GetIce(int _partType)
	{
		switch (_partType)
		{
			case 1: return m_headIce;
			case 6: return m_bodyIce0;
			case 7: return m_bodyIce1;
			case 8: return m_bodyIce2;
			case 2: return m_handIceL0;
			case 3: return m_handIceL1;
			case 4: return m_handIceR0;
			case 5: return m_handIceR1;
			case 9: return m_legIceL0;
			case 10: return m_legIceL1;
			case 11: return m_legIceR0;
			case 12: return m_legIceR1;
			default: return null;
		}
	}

	/// <summary>
	/// Same mapping as GetIce except that the body has one decal, so codes 7 and 8, like unknown
	/// codes, return null.
	/// </summary>
	public Sprite GetShockDecal(int _partType)
	{
		switch (_partType)
		{
			case 1: return m_headShockDecal;
			case 6: return m_bodyShockDecal;
			case 2: return m_handShockDecalL0;
			case 3: return m_handShockDecalL1;
			case 4: return m_handShockDecalR0;
			case 5: return m_handShockDecalR1;
			case 9: return m_legShockDecalL0;
			case 10: return m_legShockDecalL1;
			case 11: return m_legShockDecalR0;
			case 12: return m_legShockDecalR1;
			default: return null;
		}
	}

	/// <summary>
	/// Picks a shock list by part code, then indexes it by level.
	/// </summary>
	public Sprite GetShock(int _partType, int _lvl)
	{
		// _l stays null for a code outside 1 to 12, and the indexing below then throws
		// NullReferenceException, so callers must pass a listed code.
		List<Sprite> _l = null;
		switch (_partType)
		{
			case 1: _l = m_headShock; break;
			case 6: _l = m_bodyShock0; break;
			case 7: _l = m_bodyShock1; break;
			case 8: _l = m_bodyShock2; break;
			case 2: _l = m_handShockL0; break;
			case 3: _l = m_handShockL1; break;
			case 4: _l = m_handShockR0; break;
			case 5: _l = m_handShockR1; break;
			case 9: _l = m_legShockL0; break;
			case 10: _l = m_legShockL1; break;
			case 11: _l = m_legShockR0; break;
			case 12: _l = m_legShockR1; break;
		}
		// Direct indexing throws ArgumentOutOfRangeException when _lvl is negative or not below
		// the chosen list's Count.
		return _l[_lvl];
	}

	/// <summary>
	/// Goes through the public properties instead of the fields, which return the same lists. For
	/// example, code 3 with level 1 returns m_handL1[1].
	/// </summary>
	public Sprite GetSprite(int _partType, int _lvl)
	{
		List<Sprite> _l = null;
		switch (_partType)
		{
			case 1: _l = head; break;
			case 6: _l = body0; break;
			case 7: _l = body1; break;
			case 8: _l = body2; break;
			case 2: _l = armL0; break;
			case 3: _l = armL1; break;
			case 4: _l = armR0; break;
			case 5: _l = armR1; break;
			case 9: _l = legL0; break;
			case 10: _l = legL1; break;
			case 11: _l = legR0; break;
			case 12: _l = legR1; break;
		}
		// The same null and range rules as in GetShock apply to this indexing.
		return _l[_lvl];
	}

	/// <summary>
	/// Identical in shape to GetSprite but reads the bullet lists; an unknown code or a level out
	/// of range throws.
	/// </summary>
	public Sprite GetBulletSprite(int _partType, int _lvl)
	{
		List<Sprite> _l = null;
		switch (_partType)
		{
			case 1: _l = m_bulletsHead; break;
			case 6: _l = m_bulletsBody0; break;
			case 7: _l = m_bulletsBody1; break;
			case 8: _l = m_bulletsBody2; break;
			case 2: _l = m_bulletsHandL0; break;
			case 3: _l = m_bulletsHandL1; break;
			case 4: _l = m_bulletsHandR0; break;
			case 5: _l = m_bulletsHandR1; break;
			case 9: _l = m_bulletsLegL0; break;
			case 10: _l = m_bulletsLegL1; break;
			case 11: _l = m_bulletsLegR0; break;
			case 12: _l = m_bulletsLegR1; break;
		}
		return _l[_lvl];
	}

	/// <summary>
	/// Reads the blade lists with the same code mapping and the same throwing behavior.
	/// </summary>
	public Sprite GetBladeSprite(int _partType, int _lvl)
	{
		List<Sprite> _l = null;
		switch (_partType)
		{
			case 1: _l = m_bladesHead; break;
			case 6: _l = m_bladesBody0; break;
			case 7: _l = m_bladesBody1; break;
			case 8: _l = m_bladesBody2; break;
			case 2: _l = m_bladesHandL0; break;
			case 3: _l = m_bladesHandL1; break;
			case 4: _l = m_bladesHandR0; break;
			case 5: _l = m_bladesHandR1; break;
			case 9: _l = m_bladesLegL0; break;
			case 10: _l = m_bladesLegL1; break;
			case 11: _l = m_bladesLegR0; break;
			case 12: _l = m_bladesLegR1; break;
		}
		return _l[_lvl];
	}

	/// <summary>
	/// Reads the fire lists with the same code mapping and the same throwing behavior.
	/// </summary>
	public Sprite GetFireSprite(int _partType, int _lvl)
	{
		List<Sprite> _l = null;
		switch (_partType)
		{
			case 1: _l = m_fireHead; break;
			case 6: _l = m_fireBody0; break;
			case 7: _l = m_fireBody1; break;
			case 8: _l = m_fireBody2; break;
			case 2: _l = m_fireHandL0; break;
			case 3: _l = m_fireHandL1; break;
			case 4: _l = m_fireHandR0; break;
			case 5: _l = m_fireHandR1; break;
			case 9: _l = m_fireLegL0; break;
			case 10: _l = m_fireLegL1; break;
			case 11: _l = m_fireLegR0; break;
			case 12: _l = m_fireLegR1; break;
		}
		return _l[_lvl];
	}

	/// <summary>
	/// Has cases only for codes 6, 7 and 8. Any other code, including the head and limb codes,
	/// leaves _l null and throws when indexed.
	/// </summary>
	public Sprite GetAcidSprite(int _partType, int _lvl)
	{
		List<Sprite> _l = null;
		switch (_partType)
		{
			case 6: _l = m_poisonSpriteInAcidBody0; break;
			case 7: _l = m_poisonSpriteInAcidBody1; break;
			case 8: _l = m_poisonSpriteInAcidBody2; break;
		}
		return _l[_lvl];
	}

	/// <summary>
	/// Ids 0 and 1 pick the first or second spring list, and isMedieval switches to the medieval
	/// pair. Any other id returns null. The two ifs test exclusive values, so at most one branch
	/// assigns _list.
	/// </summary>
	public List<Sprite> GetSpringSprites(bool isMedieval, int _id)
	{
		List<Sprite> _list = null;
		if (_id == 0)
		{
			if (!isMedieval)
			{
				_list = m_spring0;
			}
			else
			{
				_list = m_medieval_spring0;
			}
		}
		if (_id == 1)
		{
			if (!isMedieval)
			{
				_list = m_spring1;
			}
			else
			{
				_list = m_medieval_spring1;
			}
		}
		return _list;
	}

	/// <summary>
	/// Returns the stake list for id 0 or 1 and null for any other id.
	/// </summary>
	public List<Sprite> GetStakeSprites(int _id)
	{
		List<Sprite> _list = null;
		if (_id == 0)
		{
			_list = m_stake0;
		}
		if (_id == 1)
		{
			_list = m_stake1;
		}
		return _list;
	}
	
	/// <summary>
	/// Same id scheme as GetStakeSprites; ids other than 0 and 1 give null.
	/// </summary>
	public List<Sprite> GetSawSprites(int _id)
	{
		List<Sprite> _list = null;
		if (_id == 0)
		{
			_list = m_saw0;
		}
		if (_id == 1)
		{
			_list = m_saw1;
		}
		return _list;
	}


	#region dungeon Weapon
	/// <summary>
	/// These dungeon getters return the serialized lists by reference, so edits made through them
	/// change the component's own data.
	/// </summary>
	public List<Sprite> GetDungeonSawSprites()
	{
		return m_sawDungeon;
	}
	public List<Sprite> GetDungeonSawBaseSprites()
	{
		return m_sawDungeonBase;
	}
	public List<Sprite> GetDungeonSpearSprites()
	{
		return m_dungeonSpear;
	}
	public List<Sprite> GetDungeonPitchfork2Sprites()
	{
		return m_dungeonPitchfork2;
	}
	public List<Sprite> GetDungeonPitchfork4Sprites()
	{
		return m_dungeonPitchfork4;
	}
	public List<Sprite> GetDungeonWheelSprites()
	{
		return m_dungeonWheel;
	}
	public List<Sprite> GetDungeonAxeBlade0Sprites()
	{
		return m_dungeonAxeBlade0;
	}
	public List<Sprite> GetDungeonAxeBlade1Sprites()
	{
		return m_dungeonAxeBlade1;
	}
	public List<Sprite> GetDungeonAxeHandle0Sprites()
	{
		return m_dungeonAxeHandle0;
	}
	public List<Sprite> GetDungeonAxeHandle1Sprites()
	{
		return m_dungeonAxeHandle1;
	}
	public List<Sprite> GetDungeonGuillotineBaseSprites()
	{
		return m_dungeonGuillotineBase;
	}
	public List<Sprite> GetDungeonGuillotineBaseSpritesFront()
	{
		return m_dungeonGuillotineBaseFront;
	}
	public List<Sprite> GetDungeonGuillotineBladeSprites()
	{
		return m_dungeonGuillotineBlade;
	}
	public List<Sprite> GetDungeonGuillotineWoodSprites()
	{
		return m_dungeonGuillotineWood;
	}
	/// <summary>
	/// Returns a new list holding three consecutive sprites starting at index * 3. For example,
	/// index 2 yields elements 6, 7 and 8. A negative index, or a list shorter than index * 3 + 3,
	/// makes GetRange throw. Changing the returned list leaves m_dungeonHay as it was, but the
	/// Sprite objects are shared.
	/// </summary>
	public List<Sprite> GetDungeonHaySprites(int index)
	{
		return m_dungeonHay.GetRange(index * 3, 3);
	}
	public List<Sprite> GetDungeonHayBaseSprites()
	{
		return m_dungeonHayBase;
	}
	#endregion

	#region axe
	/// <summary>
	/// Ids 0 to 2 pick one of the three axe lists; any other id returns null.
	/// </summary>
	public List<Sprite> GetAxeSprites(int _id)
	{
		List<Sprite> _list = null;
		if (_id == 0)
		{
			_list = m_axe0;
		}
		if (_id == 1)
		{
			_list = m_axe1;
		}
		if (_id == 2)
		{
			_list = m_axe2;
		}
		return _list;
	}
	#endregion

	/// <summary>
	/// Plain getters that return the serialized lists by reference.
	/// </summary>
	public List<Sprite> GetBrokenBladeSprites()
	{
		return m_brokenBlade;
	}
	public List<Sprite> GetSpikeSprites()
	{
		return m_spike;
	}
	public List<Sprite> GetMaceBaseSprites()
	{
		return m_maceBase;
	}
	public List<Sprite> GetMaceSpikeSprites()
	{
		return m_maceSpike;
	}

	/// <summary>
	/// Fatality getters return serialized lists directly, with no copying or bounds checks.
	/// </summary>
	public List<Sprite> GetMacealityBlood()
	{
		return m_macealityBlood;
	}
	public List<Sprite> GetBladealityFloorBlood()
	{
		return m_bladealityFloorBlood;
	}
	public List<Sprite> GetBladealityBladeBlood()
	{
		return m_bladealityBladeBlood;
	}
	public List<Sprite> GetLaseralityParts()
	{
		return m_laseralityParts;
	}
	public List<Sprite> GetStakealityParts()
	{
		return m_stakealityParts;
	}
	/// <summary>
	/// Returns m_spikes, the single sprite that pairs with the stakeality parts list.
	/// </summary>
	public Sprite GetStakealitySpikes()
	{
		return m_spikes;
	}
	/// <summary>
	/// Returns the single Spikality word sprite, which may be null if no sprite is assigned in the
	/// inspector.
	/// </summary>
	public Sprite GetSpikalityWord()
	{
		return m_wordSprite;
	}
	public Sprite GetWheelalityBlood()
	{
		return m_wheelalityBlood;
	}
	/// <summary>
	/// Returns the color set in the inspector, or white when it was never changed.
	/// </summary>
	public Color GetWheelalityBloodColor()
	{
		return m_wheelalityBloodColor;
	}

	/// <summary>
	/// Gives the GameObject assigned in the inspector, under the name skin.
	/// </summary>
	public GameObject skin
	{
		get { return m_skin; }
	}
}
