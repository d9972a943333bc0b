/*
 * Returns the device language code from the Java default Locale on Android, or "Error" when that
 * call throws.
 */
using System;
using UnityEngine; 
 
 public static class LanguageDetect { 
    public static string GetLanguage() 
     { 
         try { 
             return  new AndroidJavaClass("java.util.Locale").CallStatic<AndroidJavaObject>("getDefault").Call<string> ("getLanguage"); 
         } 
        catch (Exception) {     
        	return "Error"; 
        }
     } 
 }
