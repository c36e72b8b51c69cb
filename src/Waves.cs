/// <summary>
/// The phases that Act2SpawnManager steps through: start, enter, stay and exit for each of the
/// three waves, then finish.
/// </summary>
public enum Waves
{
    start,
    wave1enter,
    wave1stay,
    wave1exit,
    wave2enter,
    wave2stay,
    wave2exit,
    wave3enter,
    wave3stay,
    wave3exit,
    finish
}
