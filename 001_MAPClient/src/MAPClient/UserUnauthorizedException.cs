/*
 * Holds a login failure message. If the message contains "encrypt", the text after that word goes
 * into enc and the text before it, minus one separating character, becomes Message. The is…
 * methods look for keywords in that trimmed message.
 */
using System;

namespace MAPClient
{
	public class UserUnauthorizedException : Exception
   {
	   private String enc;
	   private String baseMessage;
	   public UserUnauthorizedException() {
	   }
	   public UserUnauthorizedException(String msg):base(msg)
	   {
		   // For "badlogin encryptXYZ", i is 9, so enc is "XYZ" and baseMessage is "badlogin".
		   int i = msg.IndexOf("encrypt");
		   if (i != -1)
		   {
			   enc = msg.Substring(i + 7);
			   baseMessage = msg.Substring(0, i - 1);
		   }
		   else
			   baseMessage = msg;
	   }
	   /// <summary>
	   /// The parameterless constructor leaves baseMessage null, so this returns null and each is…
	   /// check throws NullReferenceException.
	   /// </summary>
	   public override String Message
	   {
		   get{
			   return baseMessage;
		   }
	   }
	   public Boolean isUnknownPIN() {
		   return baseMessage.IndexOf("unknownpin") != -1;
	   }
	   public Boolean isUnknownUser(){
		   return baseMessage.IndexOf("unknownuser") != -1;
	   }
	   public Boolean isBadLogin(){
		   return baseMessage.IndexOf("badlogin") != -1;
	   }
	   public Boolean isNoUserName()
	   {
		   return baseMessage.IndexOf("nouser") != -1;
	   }
	    public Boolean isUserPendingAuth()
		{
			return baseMessage.IndexOf("userpending") != -1;
		}
   };
}
