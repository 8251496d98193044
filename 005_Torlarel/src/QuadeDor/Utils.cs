/*
 * Gathers static helpers for biometrics and photos. Face templates are made from a user's BMP
 * photo through a shared detector. Face identification runs a shared matcher against a static
 * collection that AddUserTemplatesToCollection fills. Both SDK objects are created on demand by
 * InitFaceMathSDK, and IdentifyByFace releases them through UninitFaceMathSDK before it returns.
 * Palm identification instead builds a new matcher and a new collection from the template cache on
 * every call. The remaining methods turn a photo into a letterboxed bitmap or a JPEG-encoded
 * template.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using static TorlaRel.DeviceSDK;
using TorlaRel.PalmVein6;
using Torlarel.FaceMathSDK;
using ExtentionLib;
using ITV.AppSetting;
using ITV.Misc;
using SharpUtils;

namespace QuadeDor
{
    static class Utils
    {
        /// <summary>
        /// Returns true for an empty name list, since All over no elements is true.
        /// </summary>
        internal static bool IsAllParamEqual(Msg msg1, Msg msg2, params string[] paramNames)
        {
            return paramNames.All(p => msg1.GetParam(p) == msg2.GetParam(p));
        }

        #region FaceSDK

        private static Dictionary<User, Dictionary<Algo, DSDK_USER_TEMPLATE>> _faceTemlatesByPhoto = new Dictionary<User, Dictionary<Algo, DSDK_USER_TEMPLATE>>();
        /// <summary>
        /// Receives face templates from AddUserTemplatesToCollection and is searched by
        /// IdentifyByFace.
        /// </summary>
        private static Torlarel.FaceMathSDK.IdentifyCollection _identifyCollection = new Torlarel.FaceMathSDK.IdentifyCollection();

        /// <summary>
        /// Cached on the first GetUsersPhotoPath call, from the install path.
        /// </summary>
        private static string _bmpPersonDir;
        private static Engine _detector;
        private static Torlarel.FaceMathSDK.Matcher _matcher;

        /// <summary>
        /// The face SDK data is expected in TorlarelLibs\FaceSdkData next to this assembly.
        /// </summary>
        private static string data_path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "TorlarelLibs", "FaceSdkData");

        /// <summary>
        /// Per-face results: rect comes from the detection, and DoEstimate fills headPose, quality
        /// and maskResult.
        /// </summary>
        private class DetectionParameter
        {
            internal Rect rect;
            internal Quality quality;
            internal HeadPose headPose;
            internal MaskResult maskResult;
            internal bool hasTemplate;
            internal bool hasMatched;
            internal bool hasFarDetected;
            internal bool hasFullMatch;
            internal string userName;
        }

        /// <summary>
        /// Returned as an int by IdentifyByFace in place of a user id.
        /// </summary>
        private enum IdentifyResult
        {
            NoUsers = -1,
            SeveralUsers = -2,
            IdentifyError = -3,
        }

        private static readonly List<DetectionParameter> _detectionParams = new List<DetectionParameter>();

        /// <summary>
        /// Upper bounds on the absolute roll, pitch and yaw of a head pose accepted for
        /// registration.
        /// </summary>
        private const int max_roll = 30;
        private const int max_pitch = 30;
        private const int max_yaw = 30;
        /// <summary>
        /// Minimum diagonal of the face rectangle. A 100 by 120 rect gives sqrt(24400), truncated
        /// to 156, and passes; 100 by 100 gives 141 and is rejected.
        /// </summary>
        private const int min_face_diag = 150;
        /// <summary>
        /// A photo whose quality.blurriness is below this value is rejected.
        /// </summary>
        private const float min_blur = 0.7f;

        internal static bool FaceSdkIsInited()
        {
            if (_detector == null || !_detector.IsInited)
                return false;

            return true;
        }

        internal static void InitFaceMathSDK()
        {
            // Each call creates new instances in place of the current ones, and both load their
            // data from data_path. A detector that fails to start is only logged and is kept.
            _detector = new Engine(data_path);
            Trace.WriteLine("dorranor FaceSDK: DATA_PATH: " + data_path);
            if (!_detector.IsInited)
                Trace.WriteLine("dorranor FaceSDK: face math SDK is not inited");
            _matcher = new Torlarel.FaceMathSDK.Matcher(data_path);
        }

        internal static void UninitFaceMathSDK()
        {
            // The null-conditional calls make this a no-op before the first init.
            _detector?.Dispose();

            _matcher?.Dispose();
        }

        /// <summary>
        /// Returns true only when exactly one face passes every check and a template is extracted
        /// into result. result is set to an empty template first, so it is assigned on every
        /// failure path too. The detector is created on demand.
        /// </summary>
        internal static bool GetTemplateFromPhoto(User user, Algo algoType, out DSDK_USER_TEMPLATE result)
        {
            result = new DSDK_USER_TEMPLATE();
            if (_detector == null || !_detector.IsInited)
            {
                InitFaceMathSDK();
            }

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // The parsed id is not used later; the parse only rejects non-numeric ids before the
            // photo is loaded.
            if (!int.TryParse(user.Id, out int userId))
            {
                Trace.WriteLine("dorranor FaceSDK: parsing user id failed, user id " + user.Id);
                return false;
            }
            string photoPath = GetUsersPhotoPath(user);
            if (string.IsNullOrEmpty(photoPath))
            {
                Trace.WriteLine("dorranor FaceSDK: photoPath is empty, user id " + user.Id);
                return false;
            }
            Bitmap resized_bitmap = new Bitmap(photoPath);
            List<Detection> detectionResult = new List<Detection>();
            using (RGBImage rgbImage = new RGBImage(resized_bitmap))
            {
                if (!_detector.DetectFace(rgbImage, ref detectionResult))
                {
                    Trace.WriteLine(string.Format("dorranor FaceSDK: Error on face detection: {0},  user id: {1}", _detector.LastError, user.Id));
                    return false;
                }
                // Exactly one face is required for registration.
                if (detectionResult.Count == 0)
                {
                    Trace.WriteLine("dorranor FaceSDK: No face detected while register mode, user id: " + user.Id);
                    return false;
                }
                if (detectionResult.Count > 1)
                {
                    Trace.WriteLine("dorranor FaceSDK: Too many faces detected while register mode, user id: " + user.Id);
                    return false;
                }
                // With exactly one detection the loop runs once, so detectionResult[0] below is
                // this same detection.
                foreach (var detection in detectionResult)
                {
                    // Each processed detection is kept in the shared _detectionParams list, even
                    // when a later check fails.
                    DetectionParameter par = new DetectionParameter();
                    par.rect = detection.rect;
                    _detectionParams.Add(par);
                    // The checks run in this order: estimates, face size, mask, head pose, blur.
                    // The first failure ends the call with false.
                    if (!DoEstimate(detection, rgbImage, ref par))
                    {
                        Trace.WriteLine("dorranor FaceSDK: DoEstimate failed. User id: " + user.Id);
                        return false;
                    }
                    byte[] faceTemplate;
                    var diag = (int)Math.Truncate(Math.Sqrt(detectionResult[0].rect.height * detectionResult[0].rect.height + detectionResult[0].rect.width * detectionResult[0].rect.width));
                    if (diag < min_face_diag)
                    {
                        Trace.WriteLine(string.Format("dorranor FaceSDK: Face size too small: {0}. Keep closer. User id: {1}", diag, user.Id));
                        return false;
                    }
                    if (par.maskResult.present)
                    {
                        Trace.WriteLine("dorranor FaceSDK: Mask is detected! Take off the mask while register! User id: " + user.Id);
                        return false;
                    }
                    if (Math.Abs(par.headPose.pitch) > max_pitch ||
                         Math.Abs(par.headPose.yaw) > max_yaw ||
                         Math.Abs(par.headPose.roll) > max_roll)
                    {
                        Trace.WriteLine("dorranor FaceSDK: Head position is incorrect! Look directly into the camera! User id: " + user.Id);
                        return false;
                    }
                    if (par.quality.blurriness < min_blur)
                    {
                        Trace.WriteLine("dorranor FaceSDK: Don't move! Look directly into the camera! User id: " + user.Id);
                        return false;
                    }
                    // The algorithm is set on the shared detector, so it stays selected for later
                    // extractions.
                    _detector.SetExtractorAlgo((int)algoType);
                    if (_detector.ExtractTemplate(rgbImage, detection, out faceTemplate))
                    {
                        result.data = faceTemplate;
                        result.finger_id = (int)TorlaRel.Interop.enumFinger.FIX_FINGER_NONE;
                        result.format = (int)TorlaRel.Interop.enumTemplateFormat.FORMAT_FACE;

                        // The logged time covers id parsing, photo loading, detection, the checks
                        // and extraction.
                        stopwatch.Stop();
                        var time = stopwatch.ElapsedMilliseconds;
                        Trace.WriteLine(string.Format("User id: {0}, template creation time = {1} ms  ", user.Id, time));
                    }
                    else
                    {
                        Trace.WriteLine(string.Format("dorranor FaceSDK: Error on extract template: {0}. User id: {1}", _detector.LastError, user.Id));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Runs head pose, quality and mask estimation in that order, and stops at the first
        /// failure after logging the detector's LastError. Each estimate is written straight into
        /// the matching field of param.
        /// </summary>
        private static bool DoEstimate(Detection detection, RGBImage image, ref DetectionParameter param)
        {
            if (!_detector.EstimateHeadPose(image, detection, ref param.headPose))
            {
                Trace.WriteLine(string.Format("dorranor FaceSDK: Error on estimation head position: {0}", _detector.LastError));
                return false;
            }
            if (!_detector.EstimateQuality(image, detection, ref param.quality))
            {
                Trace.WriteLine(string.Format("dorranor FaceSDK: Error on estimation quality: {0}", _detector.LastError));
                return false;
            }
            if (!_detector.EstimateMaskResult(image, detection, ref param.maskResult))
            {
                Trace.WriteLine(string.Format("dorranor FaceSDK: Error on estimation mask: {0}", _detector.LastError));
                return false;
            }
            return true;
        }

        internal static int IdentifyByFace(string template)
        {
            // Throws FormatException if the string is not valid Base64.
            return IdentifyByFace(Convert.FromBase64String(template));
        }

        internal static int IdentifyByFace(byte[] template)
        {
            // The matcher is created on demand. The collection's Count is passed as the final
            // argument to Identify.
            if (_matcher == null || !_matcher.IsInited)
            {
                InitFaceMathSDK();
            }
            List<Torlarel.FaceMathSDK.Matcher.IdentifyCandidate> result = new List<Torlarel.FaceMathSDK.Matcher.IdentifyCandidate>();
            if (_matcher.Identify(template, _identifyCollection, ref result, _identifyCollection.Count))
            {
                if (result.Count(p => true) > 0)
                {
                    int user_id = result[0].user_id;
                    int minDist = Int32.MaxValue;
                    int numOfBest = 0;
                    // Picks the smallest distance. When distances are equal, the earlier candidate
                    // is kept because the test is strict.
                    for (int i = 0; i < result.Count; i++)
                    {
                        if (minDist > result[i].distance)
                        {
                            minDist = result[i].distance;
                            user_id = result[i].user_id;
                            numOfBest = i;
                        }
                    }
                    Console.WriteLine("dorranor FaceSDK: best candidate: index = {0}, dist = {1}", result[numOfBest].index, result[numOfBest].distance);
                    if (minDist == 0)
                    {
                        Trace.WriteLine("dorranor FaceSDK: Template has been full matched");
                    }

                    // Collects the distinct user ids among all candidates, starting with the best
                    // one. Candidates (5, 40) and (5, 20) leave only 5, which is returned.
                    // Candidates (5, 20) and (7, 30) give 5 and 7, so SeveralUsers (-2) is
                    // returned.
                    List<int> collision = new List<int>();
                    collision.Add(user_id);
                    // Every candidate is compared against the best one.
                    for (int i = 0; i < result.Count(p => true); i++)
                    {
                        int userIdFAR = result[i].user_id;
                        if (userIdFAR != user_id)
                        {
                            if (!collision.Contains(userIdFAR))
                            {
                                collision.Add(userIdFAR);
                            }
                            Trace.WriteLine(string.Format("dorranor FaceSDK: FAR detected, index = {0}, dist = {1}", result[i].index, result[i].distance));
                        }
                    }
                    if (collision.Count == 1)
                    {
                        Trace.WriteLine(string.Format("dorranor FaceSDK: user id = {0}, distance = {1}", user_id, result[0].distance));
                        // Every exit after the Identify call disposes both SDK objects.
                        UninitFaceMathSDK();
                        return collision[0];
                    }
                    else
                    {
                        Trace.WriteLine(string.Format("dorranor FaceSDK: Identify failed FAR: {0}", string.Join(", ", collision)));
                        UninitFaceMathSDK();
                        return (int)IdentifyResult.SeveralUsers;
                    }
                }
                else
                {
                    UninitFaceMathSDK();
                    return (int)IdentifyResult.NoUsers;
                }
            }
            else
            {
                UninitFaceMathSDK();
                return (int)IdentifyResult.IdentifyError;
            }
        }

        /// <summary>
        /// Face templates are stored as Base64 strings separated by spaces; a user without the
        /// torlarel_face key makes the lookup throw.
        /// </summary>
        internal static void AddUserTemplatesToCollection(User user)
        {
            // An id that is not an integer is logged and skipped without touching the collection.
            if (!int.TryParse(user.Id, out int userId))
            {
                Trace.WriteLine("dorranor utils: uncorrect user id: " + user.Id);
                return;
            }
            var faces = user.ExtendedParams["torlarel_face"].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var face in faces)
            {

                // A face that is not valid Base64 throws here, after the user's earlier faces have
                // already been added.
                _identifyCollection.Add(userId, Convert.FromBase64String(face));
            }
        }

        internal static string GetUsersPhotoPath(User user)
        {
            // The directory is read once from the InstallPath registry value and then reused. The
            // photo is <user id>.bmp in that directory, and null is returned when the file does
            // not exist.
            if (string.IsNullOrEmpty(_bmpPersonDir))
            {
                string executiveRoot = ITVRegInfo.GetValue("InstallPath", IntellectRoot.Root);
                _bmpPersonDir = Path.Combine(executiveRoot, "Bmp", "Person");
            }
            string photoPath = Path.Combine(_bmpPersonDir, user.Id + ".bmp");
            if (!File.Exists(photoPath))
            {
                Trace.WriteLine("dorranor utils: Photo of user (id: " + user.Id + ") not found (" + photoPath + ")");
                return null;
            }
            else
                return photoPath;
        }

        #endregion

        /// <summary>
        /// Returns false when the input is not 532 bytes, the palm matcher fails to start, the
        /// cache yields no templates, or Identify fails. Otherwise it returns true, with
        /// existedUser set to the first candidate's user, or left null when Identify found no
        /// candidates.
        /// </summary>
        internal static bool TryIdentifyNewPalms(byte[] templateData, out User existedUser)
        {
            if (templateData == null || templateData.Length != 532)
            {
                existedUser = null;
                Trace.WriteLine("dorranor identify: invalid argument 'templateData' (null or != 532 bytes)");
                return false;
            }

            existedUser = null;

            string prevDir = Environment.CurrentDirectory;
            // The palm matcher is built with the process-wide current directory set to PVSCRLibs
            // next to this assembly. The previous directory is restored right after the
            // constructor.
            Environment.CurrentDirectory = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PVSCRLibs");
            Trace.WriteLine("dorranor identify: Current directory: " + Environment.CurrentDirectory);
            TorlaRel.PalmVein6.Matcher existedPalms = new TorlaRel.PalmVein6.Matcher();
            Environment.CurrentDirectory = prevDir;
            if (!existedPalms.IsInited)
            {
                Trace.WriteLine(string.Format("dorranor identify: Init AirPalmSdk error ({0})!", existedPalms.LastError));
                return false;
            }
            TorlaRel.PalmVein6.IdentifyCollection iCollection = GetIdentifyCollection();

            if (iCollection is null)
                return false;
            if (iCollection.Count == 0)
            {
                return false;
            }
            List<TorlaRel.PalmVein6.Matcher.IdentifyCandidate> result = new List<TorlaRel.PalmVein6.Matcher.IdentifyCandidate>();

            if (existedPalms.Identify(templateData, iCollection, ref result, (int)AirPalm_v2.pvs_far.PVS_FAR_01))
            {
                if (result.Count(p => true) > 0)
                {
                    int user_id = result[0].user_id;
                    Trace.WriteLine(string.Format("dorranor tryIdentify: best candidate: index = {0}, dist = {1}", result[0].index, result[0].distance));

                    // collision holds the distinct matched users for the check below, and
                    // collisionIDs holds the same users for the log line. The loop starts at 1
                    // because result[0] is already added.
                    List<User> collision = new List<User>();
                    List<User> collisionIDs = new List<User>();
                    collision.Add(SprParser.Get().IntellectUsers[user_id.ToString()]);
                    collisionIDs.Add(SprParser.Get().IntellectUsers[user_id.ToString()]);
                    for (int i = 1; i < result.Count(p => true); i++)
                    {
                        int userIdFAR = result[i].user_id;
                        if (userIdFAR != user_id)
                        {
                            if (!collision.Contains(SprParser.Get().IntellectUsers[userIdFAR.ToString()]))
                            {
                                collision.Add(SprParser.Get().IntellectUsers[userIdFAR.ToString()]);
                                collisionIDs.Add(SprParser.Get().IntellectUsers[userIdFAR.ToString()]);
                            }
                            Trace.WriteLine(string.Format("dorranor tryIdentify: FAR detected, index = {0}, dist = {1}", result[i].index, result[i].distance));
                        }
                    }
                    if (collision.Count == 1)
                    {
                        existedUser = collision[0];
                    }
                    else
                    {
                        // When several users match, the first candidate's user is still returned,
                        // and the conflict is only logged.
                        existedUser = collision[0];
                        Trace.WriteLine("dorranor tryIdentify: Identify failed FAR: " + string.Join(", ", collisionIDs));
                    }
                }
                else
                {
                    Trace.WriteLine("dorranor tryIdentify: Identify failed");
                    // все ок, это тот кто нам нужен
                }
            }
            else return false;
            return true;
        }
        

        /// <summary>
        /// Builds a new collection on each call from the cached biometrics. Templates of exactly
        /// 532 bytes are copied out of unmanaged memory and all others are skipped. Each template
        /// is keyed by the user id converted to int, which throws on a non-numeric id.
        /// </summary>
        internal static TorlaRel.PalmVein6.IdentifyCollection GetIdentifyCollection()
        {
            ConcurrentDictionary<User, ExtentionLib.PVSWrapper.TemplateDataPrivate[]> templDict = TemplatesCacheHelper.Get().GetUsersBiometrics();
            TorlaRel.PalmVein6.IdentifyCollection usersPalms = new TorlaRel.PalmVein6.IdentifyCollection();

            foreach (var user in templDict)
            {
                foreach (var ptemplate in user.Value)
                {
                    byte[] templData = new byte[532];
                    if (ptemplate.size == 532)
                    {
                        Marshal.Copy(ptemplate.data, templData, 0, templData.Length);
                    }
                    else
                    {
                        continue;
                    }
                    usersPalms.Add(Convert.ToInt32(user.Key.Id), templData);
                }
            }

            return usersPalms;
        }

        /// <summary>
        /// Return photo as pseudo-palm template
        /// </summary>
        /// <param name="photoPath">bitmap path</param>
        /// <returns>pseudo-palm template</returns>
        internal static DSDK_USER_TEMPLATE PresentPhotoAsTemplate(string photoPath)
        {
            DSDK_USER_TEMPLATE template = new DSDK_USER_TEMPLATE();
            // FileMode.Open throws when the file is missing. The bitmap is JPEG-encoded at quality
            // 70 by CompressPhoto, then tagged as JPEG with no finger.
            using (FileStream fs = new FileStream(photoPath, FileMode.Open))
            {
                Bitmap photo = new Bitmap(fs);
                byte[] data = CompressPhoto(photo);
                if (data == null)
                    throw new ArgumentNullException("Template data is null");
                template.data = data;
                template.finger_id = (int)TorlaRel.Interop.enumFinger.FIX_FINGER_NONE;
                template.format = (int)TorlaRel.Interop.enumTemplateFormat.FORMAT_JPEG;
            }
            return template;
        }
        /// <summary>
        /// Prepare user photo to send into device
        /// </summary>
        /// <param name="image">user photo</param>
        /// <param name="targetWidth">required Width</param>
        /// <param name="targetHeight">required Height</param>
        /// <returns>photo</returns>
		internal static Bitmap ResizePhoto(Bitmap image, int targetWidth, int targetHeight)
        {
            if (image is null)
                throw new ArgumentNullException("Image is null");
            //squeeze to fit one side
            int sizeW = image.Width, sizeH = image.Height;
            // The result is always targetWidth by targetHeight, in 16-bit RGB555.
            Bitmap resized = new Bitmap(targetWidth, targetHeight, PixelFormat.Format16bppRgb555);
            // An image larger than the target on either side is shrunk by the larger ratio, which
            // keeps its proportions. Smaller images keep their size and are never enlarged. For
            // 640 by 480 into 320 by 320, the ratios are 2 and 1.5, so the image becomes 320 by
            // 240.
            if (image.Width > targetWidth || image.Height > targetHeight)
            {
                double ratio = Math.Max(
                    (double)image.Width / targetWidth,
                    (double)image.Height / targetHeight);
                sizeW = Convert.ToInt32(image.Width / ratio);
                sizeH = Convert.ToInt32(image.Height / ratio);
            }
            // fill the space
            using (Graphics gr = Graphics.FromImage(resized))
            {
                using (Brush brush = new SolidBrush(Color.White))
                {
                    gr.FillRectangle(brush, 0, 0, resized.Width, resized.Height);
                }
                // The image is centred on the white canvas. In the example above, centreY is
                // (320-240)/2 = 40, which leaves 40-pixel white bands above and below.
                var centreX = (resized.Width - sizeW) / 2;
                var centreY = (resized.Height - sizeH) / 2;
                gr.DrawImage(image, new Rectangle(centreX, centreY, sizeW, sizeH));
            }
            return resized;
        }
        internal static byte[] CompressPhoto(Bitmap image)
        {
            // The JPEG codec is looked up by format GUID among the installed decoders, and the
            // image is saved with a single quality setting of 70.
            ImageCodecInfo jpegCodec = ImageCodecInfo.GetImageDecoders().FirstOrDefault(c => c.FormatID == ImageFormat.Jpeg.Guid);
            EncoderParameters parameters = getEncoderParameters(70);
            using (var ms = new MemoryStream())
            {
                image.Save(ms, jpegCodec, parameters);
                return ms.ToArray();
            }
        }
        private static EncoderParameters getEncoderParameters(int quality)
        {
            // Holds one parameter, the quality level, as passed to Image.Save.
            EncoderParameters ep = new EncoderParameters(1);
            EncoderParameter ep1 = new EncoderParameter(Encoder.Quality, quality);
            ep.Param[0] = ep1;
            return ep;
        }
    }
}
