/*
 * Holds the license decoded from an encrypted activation key and decides whether the program may
 * run and which projects it may open. A key is stripped of an optional "activation=" prefix,
 * decrypted and parsed as properties (expiry, mode, license, userId, email). Once parsed, it is
 * saved to activation.key in the user's ApplicationData folder. checkActivation loads that file
 * into activeLicense and, when the key is missing or expired, asks for a new one through
 * frmActivate; curLicense is set only after a usable key. Projects carry a "license:email" string
 * from getProjectLicenseString, which checkOkToOpen compares with this license.
 */
namespace Bravinix.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography;
    using System.IO;
    using System.Windows.Forms;

    using System.Web;
    using System.Net.Cache;


    using Microsoft.Win32;
    using Bravinix.Utils;
    using AESEncryption;


	public class LicenseActivation
	{
		/// <summary>
		/// The license the rest of the program reads (ErrorHandler uses its name); set by
		/// checkActivation, doLicenseInputForm and setCurrentLicense.
		/// </summary>
		public static LicenseActivation curLicense;

		public static string licenseServerUrl = "http://lic.vendorco.example/MapLicense41/MapLicense";
        public static string licenseServerUrlTest = "http://lic.vendorco.example/MapLicense41Test/MapLicense";                
        
        private string licenseName;
        private string error;
        private string userId;
        private string email;
        private bool expired = false;

        private string licenseMode;

        private string activationkey;
        /// <summary>
        /// Expiry in milliseconds since javaStart; zero means the key has no expiry, which
        /// ExpiresDate reports as DateTime.MaxValue.
        /// </summary>
        private long javaTicksExpiry = 0;

        private static DateTime javaStart = new DateTime(1970, 1, 1);

		/// <summary>
		/// The license most recently loaded or entered; unlike curLicense, it is set even when the
		/// key is missing or expired, so the activation form can be given it.
		/// </summary>
		private static LicenseActivation activeLicense;

		public LicenseActivation(string activationkey)
		{					
			decodeKey(activationkey);				
		}

        public bool Expired
        {
            get
            {
                return expired;
            }
        }
        
		/// <summary>
		/// error
		/// </summary>
		public string Error
		{
			get
			{
				return error;
			}
		}

		/// <summary>
		/// The protected Activation Key
		/// </summary>
		public string Activationkey
		{
			get
			{
				return activationkey;
			}
		}

		/// <summary>
		/// License Name
		/// </summary>
		public string LicenseName
		{
			get
			{
				
				return licenseName;
			}
		}

		/// <summary>
		/// License Mode
		/// </summary>
		public string LicenseMode
		{
			get
			{

				return licenseMode;
			}
		}

		/// <summary>
		/// Licensed user email
		/// </summary>
		public string LicensedUserEmail
		{
			get
			{

				return email;
			}
		}
	

	

        public static bool isExpired()
        {
            // Reads curLicense, so a successful activation must come first; a key with no expiry
            // never counts as expired because ExpiresDate is then DateTime.MaxValue.
            if (DateTime.Compare(curLicense.ExpiresDate, DateTime.Now) < 0)
                return true;
            else
                return false;
        }

        public DateTime ExpiresDate
        {
            get
            {
                if (javaTicksExpiry == 0)
                {
                    return DateTime.MaxValue;
                }
                else
                {
                    // Multiplying by 10000 turns milliseconds into 100-nanosecond DateTime ticks;
                    // for example, 86,400,000 ms becomes 864,000,000,000 ticks, one day after
                    // javaStart.
                    DateTime dtExpiry = new DateTime(javaStart.ToUniversalTime().Ticks + (javaTicksExpiry * 10000));
                    return dtExpiry;
                }
            }            
        }        
                                

        private string getDateTimeString()
        {
            if (javaTicksExpiry == 0)
            {
                // 1. If we have a name, and this is an unexpired key return never
                if (licenseName != null && licenseName != "")
                    return "never";

                // 2. otherwise return ""
                return "";
            }
            else
            {
                DateTime dtExpiry = new DateTime(javaStart.ToUniversalTime().Ticks + (javaTicksExpiry * 10000));

                return dtExpiry.ToLongDateString();
            }

        }

		/// <summary>
		/// Returns null when the file is absent or cannot be read.
		/// </summary>
		public static string readLicenseFile()
		{
			String key = null;			
			try
			{				
				if (File.Exists(getPath()))
				{
					key = File.ReadAllText(getPath());
				}
			}
			catch(Exception)
			{				
			}

			return key;
		}


		public static string getRegisteredEmail()
		{
			String key = null;
			String userName = null;
			try
			{
				if (File.Exists(getPath()))
				{
					// Takes the text between "email=" and the character just before "userId=", so
					// the email entry must come directly before userId with one separator between
					// them. For "email=X;userId=7" it returns "X"; any failure yields null.
					key = decryptActivation(File.ReadAllText(getPath()));					
					int startUserName = key.IndexOf("email=") + 6;
					int endUserName = key.IndexOf("userId=")-1;
					userName = key.Substring(startUserName, endUserName-startUserName);
				}
			}
			catch (Exception)
			{
			}

			return userName;
		}


        /// <summary>
        /// Reads the file activation.key in the application data folder.
        /// Then calls the decodeKey method with the contents of the file.
        /// </summary>
        public LicenseActivation()
        {
            try
            {
                // With no file, readLicenseFile returns null, and decodeKey stores that null as
                // activationkey before decryptActivation throws on it. checkActivation then sees
                // the null key and opens the activation form.
                String key = readLicenseFile();

                decodeKey(key);
            }
            catch (Exception e)
            {
                error = "Can't read file " + e.Message;
            }

            error = "license file not found";
            
        }

        public override string ToString()
        {
            return WhiteLabel.productName + "\nLicense: " + LicenseName +
                ";\nExpires: " + getDateTimeString() + ";\nRegistered to: "+email;
        }

        public bool isFreeLicense()
        {
            if (licenseName == null || licenseName == "free" || licenseName.Contains("freemium"))
                return true;
            else
                return false;
        }

		/// <summary>
		/// Returns the active license.
		/// </summary>
		public static LicenseActivation getActiveLicense()
		{
			return activeLicense;
		}

        public static bool checkActivation()
        {
            // Reloads the key file on each call and replaces activeLicense, which
            // doLicenseInputForm then reads.
            activeLicense = new LicenseActivation();

            if (activeLicense.activationkey == null || activeLicense.expired == true)
            {
                return doLicenseInputForm();
            }

            // Make this the current license             
            curLicense = activeLicense;

            return true;
        }

        public static bool doLicenseInputForm()
        {
            // Needs activeLicense set by checkActivation first; its expired flag picks the form
            // title.
            String actTitle = activeLicense.expired ? "License Expired" : "No license found";

            LicenseActivation la = frmActivate.activate(actTitle, activeLicense);
            
            if (la == null)
            {
                MessageBox.Show(WhiteLabel.productName +" has not been activated");
                return false;
            }


            // An expired key from the form is neither saved nor made current, and false is
            // returned so the caller can start over.
            if (la.expired)
            {
                //dont try to save, just start over
                return false;               
            }    
        
            // save it and set current license
            la.saveActivationKey();
            

            // la was saved just above, rewriting activation.key, which checkActivation(bool)
            // compares to detect that a new key was entered.
            curLicense = la;
            return true;
        }

		/// <summary>
		/// Calls the checkActivation method and returns a bool indicating whether the Activation
		/// was succesfull.
		/// 
		/// check activation, or enable user to enter activation key until it is valid (or
		/// until cancel is pressed) 
		/// </summary>
		public static bool checkActivation(bool currentLicenseExpired)
		{
			string prevString = readLicenseFile();

			// If this first check fails, because the form was cancelled or an expired key was
			// entered, false is returned at once.
			bool r = checkActivation();
		
			if (r==false)
				return r;

			if (currentLicenseExpired == true)
			{
				string newLicenseString = readLicenseFile();
				r = true;

				// While the caller reports the current license expired, the form is shown again
				// until the key file differs from its content on entry or the form returns false.
				// If no file existed on entry (prevString null), the loop is skipped and true is
				// returned.
				while (prevString != null && prevString.Equals(newLicenseString) && r)
				{
				    if (activeLicense != null)
				        activeLicense.expired = true;

			        r = doLicenseInputForm();

					newLicenseString = readLicenseFile();
				}

				return r;

			}
			else
				return true;
				            
        }

        public static void setCurrentLicense(LicenseActivation newlic)
        {
            curLicense = newlic;
            curLicense.saveActivationKey();
        }

        /// <summary>
        /// Decrypts the activation key and reads the license properties from it.
        /// </summary>
        private void decodeKey(String activationkey)
        {
            // Stored before decryption, so even a key that fails to decode is kept as
            // activationkey.
            this.activationkey = activationkey;

            String theDecryptedKey = decryptActivation(activationkey);


            // An empty decryption result is treated as an invalid key: no fields are read and
            // nothing is saved.
            if (theDecryptedKey == "")
            {
                error = "The activation key was not validated";
            }
            else
            {
                try
                {

                    // Parse activation data into a dictionary.
                    Dictionary<String, String> dict = Misc.parseProperties(theDecryptedKey);

                    String expiry = "";
                    // A missing expiry leaves expiry null, so long.Parse throws and the catch
                    // reports a processing error with the remaining fields unset. An expired date
                    // sets expired and error, but parsing continues and the key is still saved.
                    dict.TryGetValue("expiry", out expiry);
                    if (expiry != "never")
                    {
                        long ticks = long.Parse(expiry);
                        DateTime dtExpiry = new DateTime(javaStart.ToUniversalTime().Ticks + (ticks * 10000));

                        if (dtExpiry < DateTime.Now)
                        {
                            error = "The activation key has expired, please contact Vendorco at sales@vendorco.example or 555 0100";
                            expired = true;
                        }

                        javaTicksExpiry = ticks;
                    }

                    dict.TryGetValue("mode", out licenseMode);
                    // A "distributed" key only sets error; the remaining fields are still read and
                    // the key is still saved.
                    if (licenseMode == "distributed")
                    {
                        error = "This key can not be used to activate the designer";
                       
                    }

                    dict.TryGetValue("license", out licenseName);
                    dict.TryGetValue("userId", out userId);
                    dict.TryGetValue("email", out email);
                    
                    saveActivationKey();

                    


                }
                catch (Exception)
                {
                    error = "Error processing activation key";                    
                }
            }
        }


        public bool checkOkToOpen(string licenseToCheck, ref string error)
        {


            // This one license name opens any project.
            if (licenseName == "bravinixdev88")
                return true;

            if (licenseToCheck == null)
            {
                error = "project not licensed";
                return false;
            }

            // licenseToCheck has the form getProjectLicenseString produces, "license:email"; fewer
            // than two colon-separated parts is rejected.
            string[] licArray = licenseToCheck.Split(new char[] { ':' });
            if (licArray == null || licArray.Length < 2)
            {
                error = "Invalid license";
                return false;
            }

            // OK to open examples under any license
            if (licArray[0] == "examples")
                return true;


            // Opening projects created in a free license
            if (licArray[0] == "free")
            {
                // free licenses must be same user
                if (email != licArray[1])
                {
                    error = "This project was created by a different free license, and cannot be opened with your license.";
                    return false;
                }
                else
                {
                    return true;
                }
            }

            // Easy if it is the same license
            if (licArray[0] == licenseName)
                return true;

            // Different paid licenses still match when both names have exactly two
            // underscore-separated parts and share the first part. A project from "pro_a" opens
            // under a paid "pro_b" license, but not under "pro" or "team_b".
            string[] features = licArray[0].Split(new char[] { '_' });
            string[] licFeatures = licenseName.Split(new char[] { '_' });

            if (licenseMode == "paid" && features.Length == 2 && licFeatures.Length == 2 && features[0].Equals(licFeatures[0]))
            {
                //we are ok 
                return true;
            }
            else
            {
                error = "This project was created by a different license, and cannot be opened with your license.";
                return false;
            }
        }


		/// <summary>
		/// Decrypts the activation key.
		/// </summary>
		public static string decryptActivation(String encryptedKey)
		{
            if (encryptedKey.StartsWith("activation="))
                encryptedKey = encryptedKey.Substring(11);

            return AESEncryption.EncryptDecrypt.decrypt2(encryptedKey);
		}

		private static string getPath()
		{
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\activation.key";            
		}

        private void saveActivationKey()
        {
            if(File.Exists(getPath()))
                File.Delete(getPath());

            File.WriteAllText(getPath(), activationkey);            
        }

        public static void resetActivation()
        {
            

            // Replaces activeLicense and saves the new key only when the form returns one; a
            // cancelled form changes nothing.
            LicenseActivation la = frmActivate.activate("", activeLicense);
            if (la != null)
            {
                activeLicense = la;                
                activeLicense.saveActivationKey();
            }
        }

		public static void deleteActivation()
		{
			try
			{
				if (File.Exists(getPath()))
				{
					File.Delete(getPath());
				}
			}
			catch (Exception)
			{				
			}
		}
		
		

		public string getProjectLicenseString()
		{

           // A license without a name stamps projects as free with the user's email, which
           // checkOkToOpen then lets only the same email open.
           if (licenseName == null || licenseName == "")
               return "free:" + email;
           else
               return licenseName + ":" + email;           
		}
	}
}
