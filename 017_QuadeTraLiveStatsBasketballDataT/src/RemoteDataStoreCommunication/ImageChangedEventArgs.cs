/*
 * Carries a fixture identifier, an image identifier, the image itself and metadata text to
 * ImageChanged handlers.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public class ImageChangedEventArgs : EventArgs
    {
        public string FixtureId { get; }
        public string ImageId { get; }
        public ImageInfo Image { get; }
        public string MetaData { get; }

        /// <summary>
        /// Image may be null; the sending service treats a null image as a request to delete that
        /// remote file.
        /// </summary>
        public ImageChangedEventArgs(string fixtureId, string imageId, ImageInfo image, string metaData)
        {
            FixtureId = fixtureId;
            Image = image;
            ImageId = imageId;
            MetaData = metaData;
        }
    }
}
