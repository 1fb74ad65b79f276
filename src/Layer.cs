/*
 * Defines shared name constants for physics layers and tags. Each string must match a layer or tag
 * defined in the Unity project exactly, because FindGameObjectsWithTag in MapManager and
 * LayerMask.NameToLayer in TrapAI look them up by name.
 */
using UnityEngine;
public class Layers
{
	public const string PLAYER = "Player";
	public const string TRIGGER = "Trigger";
}

public class Tags
{
	public const string COIN = "Coin";
	public const string STAR = "Star";
	public const string CHECKPOINT = "CheckPoint";
	public const string KEY = "Key";
	public const string CANGAT = "CanGat";
	public const string TRAP = "Trap";
	public const string GATE_FINISH = "GateFinish";
	public const string GRVITY_TABLE = "GravityTable";
	public const string GRVITY_TABLE_OPEN = "GravityTableOpen";
	public const string GIA_DO = "GiaDo";
	public const string UNTAGGED = "Untagged";
	public const string DOOR = "Door";
	public const string MONSTER = "Monster";
	public const string BULLET_REWARD = "BulletReward";
	public const string CHAIN_OPEN = "ChainOpen";
	public const string ICE_TRAP = "IceTrap";
	public const string LIFE = "Life";
}
