/*
 * Authentication error codes: None is zero and the failures run consecutively from 769 to 777.
 */
namespace QuadeDor.jalrofen_run.SDK.Data {
    enum JalrofenAutentificationError {
        None = 0,
        InvalidUser = 769,
        Unauthorized = 770,
        Permission = 771,
        FingerCaptureFail = 772,
        DupAuthentication = 773,
        Antipassback = 774,
        Network = 775,
        ServerBusy = 776,
        FaceDetection = 777
    }
}
