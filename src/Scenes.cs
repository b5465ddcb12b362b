/// <summary>
/// Scene identifiers fall in three numbered bands: the block from None (0), a block from 500 and a
/// block from 10000.
/// </summary>
public enum Scenes
{
	None,
	CandyShop,
	CupcakeShop,
	Homewares,
	SmallMart,
	FashionBoutique,
	PetkinsPark,
	Donutina,
	StationeryShop,
	CakeDrop,
	PamCake,
	ChefClub,
	Bowling,
	SledGame,
	MatchThree,
	ItemHunt,
	DanceParty,
	JetGame,
	BumperCars,
	Surfing,
	LuggageStack,
	MemoryMatch,
	TrolleyStack,
	VendingMachine,
	BoneToss,
	TorveDor,
	ShelfRunner,
	InvitationMatch,

	TrickOrTreat = 500,
	/// <summary>
	/// Counts on from 500, so GiftRun is 501 and MiniGolf is 502.
	/// </summary>
	GiftRun,
	MiniGolf,

	Cafe = 10000,
	MainStreet,
	FashionStreet,
	FoodStreet,
	PartyStreet,
	VacationStreet,
	EventStreet,
	Shopville,
	MyCollection,
	LilSecretsStreet
}
