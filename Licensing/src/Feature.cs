namespace Licensing;

public enum Feature : byte
{
    Base,
    // The base licence goes by these names too.
    Core = Base,
    SoftwareUpgrades = Base,
    Advanced
}
