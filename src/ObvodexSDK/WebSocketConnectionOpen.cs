/*
 * Declares an empty public class with no fields, properties or methods.
 */
namespace Obvodex.OmniScript

{

    #region PUBLIC CLASSES

    public class WebSocketConnectionOpen
    {
    }

    #endregion

}
