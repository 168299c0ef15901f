// Stand-in for the MoPub ads SDK's start-up: initialising it does nothing.
public class MoPubInitManager
{
    public void Initialize() { }
}
