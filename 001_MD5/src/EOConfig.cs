/*
 * A per-object tuning record keyed by ConfigType: repair and consume speeds, plus attribute
 * changes applied on use and when a pet passes.
 */
using System.Collections.Generic;

public class EOConfig
{
	public EOConfig(ConfigType configType)
	{
		ConfigType = configType;
	}

	public ConfigType ConfigType
	{
		get;
		private set;
	}

	public float RepairSpeed
	{
		get;
		set;
	}

	public float ConsumeSpeed
	{
		get;
		set;
	}

	public IList<AttributeChange> UseAttributeChanges
	{
		get;
		set;
	}

	public IList<AttributeChange> PassAttributeChanges
	{
		get;
		set;
	}
}
