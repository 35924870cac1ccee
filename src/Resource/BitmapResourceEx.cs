/*
 * Lets callers write resource.GetAtt() instead of BitmapResourceAttribute.GetAtt(resource).
 */
namespace QuickEscaper3.Game.Resource {

    /// <summary>
    /// BitmapResourceの拡張メソッドを定義。
    /// </summary>
    internal static class BitmapResourceEx {

        public static BitmapResourceAttribute GetAtt( this BitmapResource e ) {
            return BitmapResourceAttribute.GetAtt( e );
        }
    }
}
