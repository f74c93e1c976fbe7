/// <summary>
/// Purchase codes sent to the platform's billing. Codes 0..5 are the gem packs Golds_01..06.
/// </summary>
public enum PayCode
{
    DOUBLE_GEMS = 6,
    GEM_SPECIAL_SALE = 7
}
