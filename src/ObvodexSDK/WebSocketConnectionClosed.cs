/*
 * Declares an empty public class whose instances hold no state.
 */
namespace Obvodex.OmniScript

{

    #region PUBLIC CLASSES

    public class WebSocketConnectionClosed
    {
    }

    #endregion

}
