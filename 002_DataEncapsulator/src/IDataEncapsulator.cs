namespace DataEncapsulator
{
    /// <summary>
    /// Interface for data encapsulator
    /// </summary>
    public interface IDataEncapsulator
    {
        /// <summary>
        /// Encapsulate main file, and append annex one/many
        /// </summary>
        /// <param name="encData"></param>
        /// <returns></returns>
        bool Encapsulate(EncapsulatorData encData);

        /// <summary>
        /// Get encapsulated data
        /// </summary>
        /// <param name="encData"></param>
        /// <returns></returns>
        bool Decapsulate(EncapsulatorData encData);

    }
}
