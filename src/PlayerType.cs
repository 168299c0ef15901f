/// <summary>
/// Who plays a side: a person, a computer level (Cpu0 = 入門 to Cpu15), or the tsume defender.
/// playerStrings[(int)type + 1] is its caption.
/// </summary>
public enum PlayerType
{
	Player = -1,
	Cpu0,
	Cpu1,
	Cpu2,
	Cpu3,
	Cpu4,
	Cpu5,
	Cpu6,
	Cpu7,
	Cpu8,
	Cpu9,
	Cpu10,
	Cpu11,
	Cpu12,
	Cpu13,
	Cpu14,
	Cpu15,
	CheckmateCpu
}
