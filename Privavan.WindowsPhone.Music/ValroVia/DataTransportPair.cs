/*
 * Pairs an untyped callback object with an untyped URI object.
 */
namespace Privavan.WindowsPhone.Music.ValroVia
{
    class DataTransportPair
    {
        public object Callback { get; set; }
        public object Uri { get; set; }
    }
}
