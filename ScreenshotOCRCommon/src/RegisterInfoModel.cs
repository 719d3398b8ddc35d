/*
 * Declares an empty internal class in the view-model namespace, with no members.
 */
using System.Security.Cryptography;
using System.Timers;

namespace ScreenshotOCRCommon.ViewModels
{
    class RegisterInfoModel
    {
    }
}
