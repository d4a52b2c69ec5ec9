/// <summary>
/// Resource and Upgrade kinds; each Quantity entry follows the real ones, so equals their count.
/// </summary>
public enum Resource : int
{
    Metal = 0, 
    Plastic,
    Food,
    Quantity
}

public enum Upgrade : int
{
    MetalDetector = 0,
    StrengthUpgrade,
    Quantity
}
