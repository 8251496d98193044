// Stands in for the Suprema UniFinger engine's managed API (UFExtractor, UFMatcher and their status codes, over the
// vendor's native extractor and matcher): only the members the suite calls. A template is the print's ridge-orientation
// field: the image is cut into a 16 x 16 grid and each cell holds its ridge direction (1..16), or 0 where it shows no
// ridges. Two templates are scored by the share of cells whose directions agree, the better of shifts of up to two cells.
using System;

namespace Suprema
{
    public enum UFE_STATUS
    {
        UFE_OK = 0, OK = 0, UFE_ERROR = -1,
        UFE_ERR_NO_LICENSE = -101, UFE_ERR_LICENSE_NOT_MATCH = -102, UFE_ERR_LICENSE_EXPIRED = -103,
        UFE_ERR_NOT_SUPPORTED = -111, ERR_NOT_SUPPORTED = -111, UFE_ERR_INVALID_PARAMETERS = -112,
        UFE_ERR_NOT_GOOD_IMAGE = -301, UFE_ERR_EXTRACTION_FAILED = -302, UFE_ERR_UNDEFINED_MODE = -311,
        UFE_ERR_CORE_NOT_DETECTED = -351, UFE_ERR_CORE_TO_LEFT = -352, UFE_ERR_CORE_TO_LEFT_TOP = -353,
        UFE_ERR_CORE_TO_TOP = -354, UFE_ERR_CORE_TO_RIGHT_TOP = -355, UFE_ERR_CORE_TO_RIGHT = -356,
        UFE_ERR_CORE_TO_RIGHT_BOTTOM = -357, UFE_ERR_CORE_TO_BOTTOM = -358, UFE_ERR_CORE_TO_LEFT_BOTTOM = -359
    }

    public enum UFM_STATUS
    {
        UFM_OK = 0, OK = 0, UFM_ERROR = -1,
        UFM_ERR_NO_LICENSE = -101, UFM_ERR_LICENSE_NOT_MATCH = -102, UFM_ERR_LICENSE_EXPIRED = -103,
        UFM_ERR_NOT_SUPPORTED = -111, UFM_ERR_INVALID_PARAMETERS = -112,
        UFM_ERR_MATCH_TIMEOUT = -211, UFM_ERR_MATCH_ABORTED = -212, UFM_ERR_TEMPLATE_TYPE = -411
    }

    public class UFExtractor
    {
        internal const int Grid = 16, Size = 2 + Grid * Grid;

        public int TemplateSize { get; set; }

        /// <summary>Quality: the share (0..100) of cells that show ridges; under a quarter is not a good image.</summary>
        public UFE_STATUS Extract(byte[] image, int width, int height, int resolution, byte[] template, out int templateSize, out int quality)
        {
            templateSize = quality = 0;
            if (image == null || template == null || width < 3 * Grid || height < 3 * Grid || image.Length < width * height
                || TemplateSize < Size || template.Length < TemplateSize)
                return UFE_STATUS.UFE_ERR_INVALID_PARAMETERS;
            Array.Clear(template, 0, template.Length);
            template[0] = (byte)'U';
            template[1] = Grid;
            int cw = width / Grid, ch = height / Grid, ridged = 0;
            for (int cy = 0; cy < Grid; cy++)
                for (int cx = 0; cx < Grid; cx++)
                {
                    double gxx = 0, gyy = 0, gxy = 0;
                    for (int y = Math.Max(1, cy * ch); y < Math.Min(height - 1, (cy + 1) * ch); y++)
                        for (int x = Math.Max(1, cx * cw); x < Math.Min(width - 1, (cx + 1) * cw); x++)
                        {
                            double gx = image[y * width + x + 1] - image[y * width + x - 1], gy = image[(y + 1) * width + x] - image[(y - 1) * width + x];
                            gxx += gx * gx; gyy += gy * gy; gxy += gx * gy;
                        }
                    double energy = gxx + gyy, coherence = Math.Sqrt((gxx - gyy) * (gxx - gyy) + 4 * gxy * gxy) / Math.Max(energy, 1);
                    if (energy / (cw * ch) < 100 || coherence < 0.3) continue;
                    double angle = 0.5 * Math.Atan2(2 * gxy, gxx - gyy) + Math.PI / 2;
                    template[2 + cy * Grid + cx] = (byte)(1 + (int)(angle / Math.PI * Grid) % Grid);
                    ridged++;
                }
            quality = ridged * 100 / (Grid * Grid);
            if (quality < 25)
                return UFE_STATUS.UFE_ERR_NOT_GOOD_IMAGE;
            templateSize = Size;
            return UFE_STATUS.UFE_OK;
        }
    }

    public class UFMatcher
    {
        const int Grid = UFExtractor.Grid;

        public UFM_STATUS InitResult { get; private set; }

        /// <summary>1 (lowest) .. 7 (highest): the score a match needs is 0.5 + 0.06 per level.</summary>
        public int SecurityLevel { get; set; }

        public UFMatcher()
        {
            InitResult = UFM_STATUS.UFM_OK;
            SecurityLevel = 4;
        }

        public UFM_STATUS VerifyEx(byte[] template1, int size1, byte[] template2, int size2, out float score, out bool verified)
        {
            score = 0;
            verified = false;
            if (SecurityLevel < 1 || SecurityLevel > 7)
                return UFM_STATUS.UFM_ERR_INVALID_PARAMETERS;
            if (!valid(template1, size1) || !valid(template2, size2))
                return UFM_STATUS.UFM_ERR_TEMPLATE_TYPE;
            for (int dy = -2; dy <= 2; dy++)
                for (int dx = -2; dx <= 2; dx++)
                {
                    int common = 0, agree = 0;
                    for (int y = Math.Max(0, -dy); y < Math.Min(Grid, Grid - dy); y++)
                        for (int x = Math.Max(0, -dx); x < Math.Min(Grid, Grid - dx); x++)
                        {
                            int a = template1[2 + y * Grid + x], b = template2[2 + (y + dy) * Grid + x + dx];
                            if (a == 0 || b == 0) continue;
                            common++;
                            int d = Math.Abs(a - b);
                            if (Math.Min(d, Grid - d) <= 1) agree++;
                        }
                    if (common >= Grid) score = Math.Max(score, (float)agree / common);
                }
            verified = score >= 0.5f + 0.06f * SecurityLevel;
            return UFM_STATUS.UFM_OK;
        }

        private static bool valid(byte[] template, int size)
        {
            return template != null && size >= UFExtractor.Size && template.Length >= size && template[0] == 'U' && template[1] == Grid;
        }

        public void Delete() { }
    }
}
