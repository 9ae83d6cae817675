namespace PARISMessage.Model
{
    /// <summary>
    /// A study's status as TblStudies.StudyStatus reads FKeyStatusID; Null stands for no status.
    /// </summary>
    public enum Status
    {
        Null = -1
    }
}
