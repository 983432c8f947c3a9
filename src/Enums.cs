/// <summary>Keys of Acc.property: 1 is a battery's charge, 2 a part's wear; 100 (the level that
/// RandPrefixDB reads) is left out so that no stat uses it.</summary>
public enum AccEnum
{
	PT_DIANLIANG = 1,
	PT_SUNHAO = 2,
	PT_MX = 3,
	PT_ACC = 4,
	PT_ZSTA = 5,
	PT_WSTA = 6,
	PT_PSTA = 7,
	PT_MASS = 8,
	PT_CP = 9,
	PT_LOSS = 10,
	PT_JIEDIAN = 11,
	PT_MAXCP = 12,
	PT_MAXPOWER = 13,
	CHIP_JISU = 21,
	CHIP_JIASU = 22,
	CHIP_ZHIXIAN = 23,
	CHIP_GUOWAN = 24,
	CHIP_PODAO = 25,
	CHIP_ZHONGLIANG = 26,
	CHIP_CP = 27,
}

/// <summary>CarPart.partType values; 2 (pulley) and 12 (chip atlas) are used as literals.</summary>
public static class PartTypeEnum
{
	public const int PART_CHASSIS = 1;
	public const int PART_WHEEL = 3;
	public const int PART_SWING_ARM = 4;
	public const int PART_FRONT_GLAIVE = 5;
	public const int PART_REAR_GLAIVE = 6;
	public const int PART_BATTERY = 9;
}

/// <summary>Reward kinds of a capsule draw; they share the award codes of GuanHuaiDeLWYAward.</summary>
public enum AwardType
{
	Award_Acc = 2,
	Award_Chip = 8,
	Award_Design = 9,
	Award_Vehicle = 10,
}

public enum ST_type
{
	ST_DAILY_4 = 4,
}

public enum GameType
{
	Normal,
	Control,
}

public enum RoadType
{
	Straight,
	Curve,
	Bridge,
}

public enum RoadDirection
{
	Forward,
	Reverse,
}

/// <summary>Auto roads cast the ground ray straight down; Manual ones along the HitRay tilt.</summary>
public enum CheckType
{
	Auto,
	Manual,
}

public enum DeviceType
{
}

public enum LoginOperateType
{
	Login,
}

/// <summary>The views GameStart.Transmit switches between; GameStart.views names their panels.</summary>
public enum ViewIndex
{
	LOGINVIEW,
	SIGNUPVIEW,
	BINDINGVIEW,
}
