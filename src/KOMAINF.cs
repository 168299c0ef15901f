/// <summary>
/// Piece and square codes. 1 to 15 are the first player's pieces under their CSA names (promoted
/// = +8, 13 unused), the second player's are the same codes +16. OUT_BD marks the board's border
/// ring and ENEMY is the wildcard "any enemy piece" of the opening patterns.
/// </summary>
public enum KOMAINF
{
	EMPTY = 0,
	NONE = 0,
	FU = 1,
	KY = 2,
	KE = 3,
	GI = 4,
	KI = 5,
	KA = 6,
	HI = 7,
	OU = 8,
	TO = 9,
	NY = 10,
	NK = 11,
	NG = 12,
	UM = 14,
	RY = 15,
	ENEMY = 16,
	EFU = 17,
	EKY = 18,
	EKE = 19,
	EGI = 20,
	EKI = 21,
	EKA = 22,
	EHI = 23,
	EOU = 24,
	ETO = 25,
	ENY = 26,
	ENK = 27,
	ENG = 28,
	EUM = 30,
	ERY = 31,
	OUT_BD = 32
}
