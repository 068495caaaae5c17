namespace HHConverters.XmlHands
{
    /// <summary>
    /// Currencies a hand's amounts can be in; each has its sign in CurrencyHelper.
    /// </summary>
    public enum Currencies
    {
        USD,
        EUR,
        GBP
    }
}
