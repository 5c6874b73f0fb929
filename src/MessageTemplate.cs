/*
 * Holds the game's local-notification texts in one static dictionary keyed by strings such as
 * "notify:nextday". Dic fills it on its first call and then returns the same dictionary. Tem calls
 * Dic itself, so callers need no setup; it joins its arguments with ':' into a key and looks that
 * key up.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class MessageTemplate
{
    protected static Dictionary<string,MessageTemplate> msData = new Dictionary<string,MessageTemplate>();
    /// <summary>
    /// Set before any entries are added, so every later Dic call returns at once instead of adding
    /// the same keys again, which Dictionary.Add would reject.
    /// </summary>
    protected static bool msIsInit = false;

    public string key;
    public string Text;

    public static Dictionary<string,MessageTemplate> Dic()
    {
        if(msIsInit){
            return msData;
        }
        msIsInit = true;
        MessageTemplate item0 = new MessageTemplate();
        item0.key = @"notify:nextday";
        item0.Text = @"Your gym misses you! Customers are waiting at the door - come back and collect your coins.";
        msData.Add(item0.key, item0);
        MessageTemplate item1 = new MessageTemplate();
        item1.key = @"notify:thirdday";
        item1.Text = @"Your tutors kept training while you were away. Drop by and see how much you earned!";
        msData.Add(item1.key, item1);
        MessageTemplate item2 = new MessageTemplate();
        item2.key = @"notify:fourthday";
        item2.Text = @"New devices are ready to be unlocked. Come back and grow your gym!";
        msData.Add(item2.key, item2);
        return msData;
    }
    public static MessageTemplate Tem(params object[] keys)
    {
        Dic();
        // Example: Tem("notify", "nextday") builds the key "notify:nextday". With no arguments,
        // keys[0] does not exist and this line throws.
        StringBuilder endWith = new StringBuilder(keys[0].ToString());

        if (keys.Length > 1)
        {
            for (int index = 1; index < keys.Length; ++index)
            {
                endWith.Append(":").Append(keys[index].ToString());
            }
        }

        MessageTemplate result = null;
        if (msData.TryGetValue(endWith.ToString(), out result))
        {
            return result;
        }
        // An unknown key gives null, not an exception.
        return null;
    }
}
