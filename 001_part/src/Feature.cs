public enum Feature : byte
{
    Base,
    Advanced
}
