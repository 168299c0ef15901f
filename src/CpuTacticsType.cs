/// <summary>
/// The computer's way of playing, in the order of ShogiSingleton.cpuTacticsStrings (the set-up
/// dropdown).
/// </summary>
public enum CpuTacticsType
{
    Ibisha = 0,
    IbishaAnaguma = 1
}
