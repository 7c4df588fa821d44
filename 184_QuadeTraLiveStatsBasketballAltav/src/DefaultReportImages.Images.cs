namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs
{
    public static partial class DefaultReportImages
    {
        // A blank (fully transparent 1x1) PNG: reports of a game without licence images carry
        // no header or footer picture.
        private const string BlankPng =
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";

        public static string Header => BlankPng;

        public static string Footer => BlankPng;
    }
}
