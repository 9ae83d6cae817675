namespace PARISMessage.Model
{
    /// <summary>
    /// The kinds of invitation in Tblinvitation.InvitationType.
    /// </summary>
    public enum ClientInvitationTypes
    {
        SelfRegistration = 0,
        Call = 1,
        Card = 2
    }
}
