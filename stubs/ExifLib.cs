// Stand-in for the outside library ExifLib (ExifReader, ExifTags): reads EXIF tags through
// System.Drawing's PropertyItems.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace ExifLib
{
    public enum ExifTags : ushort
    {
        GPSVersionID = 0x0000,
        GPSLatitudeRef = 0x0001,
        GPSLatitude = 0x0002,
        GPSLongitudeRef = 0x0003,
        GPSLongitude = 0x0004,
        GPSAltitudeRef = 0x0005,
        GPSAltitude = 0x0006,
        ImageWidth = 0x0100,
        ImageLength = 0x0101,
        BitsPerSample = 0x0102,
        Compression = 0x0103,
        PhotometricInterpretation = 0x0106,
        ImageDescription = 0x010E,
        Make = 0x010F,
        Model = 0x0110,
        Orientation = 0x0112,
        SamplesPerPixel = 0x0115,
        XResolution = 0x011A,
        YResolution = 0x011B,
        ResolutionUnit = 0x0128,
        Software = 0x0131,
        DateTime = 0x0132,
        Artist = 0x013B,
        YCbCrPositioning = 0x0213,
        Copyright = 0x8298,
        ExposureTime = 0x829A,
        FNumber = 0x829D,
        ExposureProgram = 0x8822,
        ISOSpeedRatings = 0x8827,
        ExifVersion = 0x9000,
        DateTimeOriginal = 0x9003,
        DateTimeDigitized = 0x9004,
        ComponentsConfiguration = 0x9101,
        CompressedBitsPerPixel = 0x9102,
        ShutterSpeedValue = 0x9201,
        ApertureValue = 0x9202,
        BrightnessValue = 0x9203,
        ExposureBiasValue = 0x9204,
        MaxApertureValue = 0x9205,
        SubjectDistance = 0x9206,
        MeteringMode = 0x9207,
        LightSource = 0x9208,
        Flash = 0x9209,
        FocalLength = 0x920A,
        MakerNote = 0x927C,
        UserComment = 0x9286,
        SubsecTime = 0x9290,
        FlashpixVersion = 0xA000,
        ColorSpace = 0xA001,
        PixelXDimension = 0xA002,
        PixelYDimension = 0xA003,
        FocalPlaneXResolution = 0xA20E,
        FocalPlaneYResolution = 0xA20F,
        FocalPlaneResolutionUnit = 0xA210,
        SensingMethod = 0xA217,
        FileSource = 0xA300,
        SceneType = 0xA301,
        CustomRendered = 0xA401,
        ExposureMode = 0xA402,
        WhiteBalance = 0xA403,
        DigitalZoomRatio = 0xA404,
        FocalLengthIn35mmFilm = 0xA405,
        SceneCaptureType = 0xA406,
        GainControl = 0xA407,
        Contrast = 0xA408,
        Saturation = 0xA409,
        Sharpness = 0xA40A,
        SubjectDistanceRange = 0xA40C
    }

    public class ExifReader : IDisposable
    {
        private PropertyItem[] items;
        private bool bigEndian;

        // The tags are read at once and the file is closed again (libgdiplus reads EXIF only
        // through FromFile, not FromStream). libgdiplus leaves the numbers in the file's byte
        // order, which the TIFF header ("MM" big-endian, "II" little-endian) tells.
        public ExifReader(string path)
        {
            using (Image image = Image.FromFile(path))
                items = image.PropertyItems;
            byte[] head = new byte[65536];
            int length;
            using (FileStream stream = File.OpenRead(path))
                length = stream.Read(head, 0, head.Length);
            string text = Encoding.ASCII.GetString(head, 0, length);
            bigEndian = text.StartsWith("MM") || text.Contains("Exif\0\0MM");
        }

        private uint Number(byte[] v, int at, int size)
        {
            uint n = 0;
            for (int i = 0; i < size; i++)
                n = n << 8 | v[at + (bigEndian ? i : size - 1 - i)];
            return n;
        }

        // ASCII comes as a string, numbers as byte/ushort/uint/int, rationals as double; several
        // values come as an array. False when the image has no such tag.
        public bool GetTagValue<T>(ushort tagId, out T value)
        {
            PropertyItem item = items.FirstOrDefault(p => p.Id == tagId);
            if (item == null)
            {
                value = default(T);
                return false;
            }
            byte[] v = item.Value;
            Array values;
            switch (item.Type)
            {
                case 2:
                    value = (T)(object)Encoding.ASCII.GetString(v).TrimEnd('\0');
                    return true;
                case 3:
                    values = Enumerable.Range(0, v.Length / 2).Select(i => (ushort)Number(v, i * 2, 2)).ToArray();
                    break;
                case 4:
                    values = Enumerable.Range(0, v.Length / 4).Select(i => Number(v, i * 4, 4)).ToArray();
                    break;
                case 9:
                    values = Enumerable.Range(0, v.Length / 4).Select(i => (int)Number(v, i * 4, 4)).ToArray();
                    break;
                case 5:
                    values = Enumerable.Range(0, v.Length / 8).Select(i => (double)Number(v, i * 8, 4) / Number(v, i * 8 + 4, 4)).ToArray();
                    break;
                case 10:
                    values = Enumerable.Range(0, v.Length / 8).Select(i => (double)(int)Number(v, i * 8, 4) / (int)Number(v, i * 8 + 4, 4)).ToArray();
                    break;
                default:
                    values = v;
                    break;
            }
            value = (T)(values.Length == 1 ? values.GetValue(0) : values);
            return true;
        }

        public void Dispose()
        {
            items = null;
        }
    }
}
