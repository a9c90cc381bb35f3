/// <summary>
/// Language codes; English and Russian are aliases sharing the ENG and RUS values.
/// </summary>
public enum Language
{
    ENG = 0,
    RUS = 1,
    English = ENG,
    Russian = RUS,
}
