namespace Obvodex.OmniScript

{

    #region PUBLIC INTERFACES

    /// <summary>
    /// This interface is implemented by objects that want to receive EditorObjects.
    /// </summary>
    public interface IListener
    {
        /// <summary>
        /// A callback method that is used to deliver events to the object.
        /// </summary>
        /// <param name="o"> An object to be processed, generally EditorObject.</param>
        void ProcessObject(object o);

    }
    #endregion
}
