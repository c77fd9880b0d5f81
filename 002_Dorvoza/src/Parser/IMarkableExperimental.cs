namespace Dorvoza.Parser
{
    /// <summary>
    /// Something that a match can take: Mark takes it for good, TxMark only until the transaction
    /// is committed or rolled back.
    /// </summary>
    public interface IMarkableExperimental
    {
        void Mark();
        void Unmark();
        bool IsMarked();
        void TxMark();
        bool IsTxMarked();
        void Commit();
        void Rollback();
    }
}
