using System;
using System.Linq;

namespace OfficeImageExtractor
{
    /// <summary>
    /// Checks the stored serial against the product ID to tell demo copies from registered ones.
    /// </summary>
    public static class Read
    {
        /// <summary>
        /// This function UNMAPS (decodes) a sequence of alphabets and
        /// digits back into an ordinary string, character by character,
        /// using the key string below.
        /// </summary>
        /// <param name="tobeunmpped">string from url or button, serial numbers,etc.</param>
        /// <returns>return unmapped string.</returns>
        // unmap or decode encoded text to normal text.
        public static string unmap(string tobeunmpped)
        {
            // remove dashes, if there is any
            tobeunmpped = remove_dashes(tobeunmpped);
            // define unmap string
            string unmap0 = "01234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            // map string
            String map0 = "JKABCDEFGLMNQYZ012T3RSUV45WX67OP890HI";
            string newunmap = string.Empty;
            // uppercase it all
            tobeunmpped = tobeunmpped.ToUpper();
            // transform every single character/digit
            for (int i = 0; i < tobeunmpped.Length; i++)
            {
                string ch = tobeunmpped.Substring(i, 1);
                // Each character is looked up by its position in map0 and replaced by the
                // character at the same position in unmap0. Dashes are removed and letters
                // uppercased first.
                int index = map0.IndexOf(ch);
                // A character missing from map0 gives index -1, and Substring throws here.
                newunmap += unmap0.Substring(index, 1);
            }
            return newunmap;
        }

        private static string remove_dashes(string x)
        {
            return x.Replace("-", "");
        }
        public static bool isDemo()
        {
            string result = unmap(Settings1.Default.Serial);
            // An empty product ID always counts as demo, even if the decoded serial is also empty.
            if (Settings1.Default.ProductID == result && Settings1.Default.ProductID.Length > 0)
                return false;
            else
                return true;
        }
    }
}
