/*
 * Lists the prop and marker kinds a level can hold, with explicit integer values in bands: core
 * items 0 to 21, SetSky at 25, link and surface kinds 50 to 59, obstacle and link kinds 100 to
 * 153, and AI roles at 200 and 201.
 */
using UnityEngine;

/*关卡配置*/
public enum EnvPropType
{
	Empty = 0,/*空道具*/
	Prop1 = 1,/*常规道具*/
	Prop2 = 2,/*随机道具*/
	GeneratorProp = 3,/*随机生成道具*/
	Finish = 4,
	Transfer = 5,/*切换类型:目前是单行道/多行道*/
	RealWorld = 6,
	Guide = 7,
	StartGame = 8,
	GoldCoin = 9,
	Magnet = 10,
	Double = 11,
	Scale = 12,
	RebornGroup = 13,
	WaypointGroup = 14,
	CoinPackage = 15,
	DiamondPackage = 16,
	Shield = 17,
	Death = 18,
	AccelerationZone = 19,
	Path = 20,
	FinishEffect = 21,

	SetSky = 25,

	LinkALine = 50,
	Point = 51,
	PhysicsObject = 52,
	SurfaceWater = 53,
	SurfaceMagent = 54,
	SideLeft = 55,
	SideRight = 56,
	SideCustom = 57,
	Stealth = 58,
	FlyHigh = 59,


	Obstacle = 100,
	LinkBDoor = 150,
	LinkABall = 152,
	LinkFailure = 153,

	AiThief = 200,
	AiGoalkeeper = 201,
}
