namespace VelveTia.Business
{
    public static class CardBLL
    {
        /// <summary>
        /// The card ID as users hold it (Users.CardID) for the ID a card reader read: the same text, trimmed.
        /// </summary>
        public static string GetCard(string cardId)
        {
            return cardId == null ? null : cardId.Trim();
        }
    }
}
