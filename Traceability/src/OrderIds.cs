using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Traceability;

/// <summary>
/// Container class for data conversion methods as orderId/subOderId and userId.
/// </summary>
static class OrderIds
{
    /// <summary>
    /// Order ids have at most 10 digits; parsed values above this are clamped rather than rejected.
    /// </summary>
    private const long MAX_ORDER_ID = 9999999999L;
    private const int MAX_SUB_ORDER_ID = 99;
    private const long MAX_USER_ID = 999999999999L;
    /// <summary>
    /// Alphabetic user ids start at 10^13, above MAX_USER_ID, so the two ranges never overlap.
    /// </summary>
    private const long MIN_ALPHABETIC_USER_ID = 1000000000000L;
    /// <summary>
    /// One block of 1,000,000 ids per letter a..z: 10^13 + 26 * 10^6.
    /// </summary>
    private const long MAX_ALPHABETIC_USER_ID = 1000026000000L;
    private const long MAX_USER_ID_FOREACH_LETTER = 1000000L;
    /// <summary>
    /// Only lower case is matched, so callers lower the text before testing it.
    /// </summary>
    private const string CORRECT_PREFIX_REGEX = "[a-z]";
    private const int ASCII_LOWER_CASE_A_VALUE = 97;
    private const string ArgumentNotWithinRange = "has to be between 0 and ";

    /// <summary>
    /// Converts a channel key orderString to orderId and subOrderId by decode.
    /// </summary>
    /// <param name="orderString">
    /// The order id in format as 4304953165 (when showing only the generated part) or G4304953165 (complete order id diplayed on the side of the device).
    /// </param>
    /// <param name="orderId">Correct decoded order Id, returns the generated number.</param>
    /// <param name="subOrderId">This number will be the same as order Id’s extra digit is used to separate customer product.</param>
    internal static void ParseOrderId(string orderString, out long orderId, out int subOrderId)
    {
        // A null string throws, but any other input, even empty or without digits, yields zeros.
        if (orderString == null)
        {
            throw new ArgumentNullException(nameof(orderString));
        }

        // Defaults to shortest possible value
        orderId = 0;
        subOrderId = 0;

        // OrderString - generated 10 digits
        // Store OrderInfo
        string[] orderData = orderString.Split('G');

        // Text before the first 'G' gives the order id, so "4304953165" and "G4304953165" both
        // land here; in the second the part is empty and the order id stays 0.
        string orderIdString = GetOrderOrSubOrderIdFromString(orderData[0]);

        // An overflowing or empty digit run fails TryParse and leaves the default 0 instead of
        // clamping.
        if (long.TryParse(orderIdString, out long orderIdFromString))
        {
            orderId = orderIdFromString;
        }

        if (orderId > MAX_ORDER_ID)
        {
            // Too large order id => return max value
            orderId = MAX_ORDER_ID;
        }

        // Without a 'G' there is no sub-order part and the sub-order stays 0.
        if (orderData.Length < 2)
        {
            // There is no suborder
            return;
        }

        // Possibly separate OrderInfo
        string subOrderString = GetOrderOrSubOrderIdFromString(orderData[1]);

        // Only the part between the first and second 'G' is read; anything after a later 'G' is
        // ignored.
        if (int.TryParse(subOrderString, out int subOrderFromString))
        {
            subOrderId = subOrderFromString;
        }

        if (subOrderId > MAX_SUB_ORDER_ID)
        {
            // In the case of a too large suborder => return max value
            subOrderId = MAX_SUB_ORDER_ID;
        }
    }

    /// <summary>
    /// Gets the letter prefix of a channel key orderString.
    /// </summary>
    /// <param name="orderString">
    /// The order id in format as 4304953165 (when showing only the generated part) or G4304953165 (complete order id diplayed on the side of the device).
    /// </param>
    /// <param name="prefix">Decoded character found in the first letter in orderstring.</param>
    /// <returns>
    /// Returns True if an Alphabetic letter (A-Z) was detected in the beginning of orderstring, returns False if not.
    /// </returns>
    internal static bool TryGetOrderPrefix(string orderString, out string prefix)
    {
        prefix = string.Empty;

        // Empty or null input reports no prefix rather than throwing.
        if (string.IsNullOrEmpty(orderString))
        {
            return false;
        }

        // Leading whitespace is trimmed first; a string of only spaces becomes empty and First()
        // would throw here.
        string correctOrderString = orderString.Trim().ToLower(CultureInfo.InvariantCulture);

        char firstLetter = correctOrderString.First();

        string firstLetterString = firstLetter.ToString(CultureInfo.InvariantCulture);

        string regexMatch = CORRECT_PREFIX_REGEX;

        bool matchResult = Regex.Match(firstLetterString, regexMatch).Success;

        if (!matchResult)
        {
            return false;
        }

        prefix = firstLetterString;

        return true;
    }

    /// <summary>
    /// Converts an OrderString to a number by decode.
    /// </summary>
    /// <param name="orderString">
    /// The order string containing the number.
    /// </param>
    /// <returns>
    /// The number found in the order string.
    ///  </returns>
    internal static int ParseSubOrderId(string orderString)
    {
        // All non-digits are dropped, so "G4304953165" returns 0 when the digits overflow int.
        string orderIdString = GetOrderOrSubOrderIdFromString(orderString);

        if (int.TryParse(orderIdString, out int orderId))
        {
            return orderId;
        }

        // Return 0 if the number is not successfully found in orderString
        return 0;
    }

    /// <summary>
    /// Converts an orderId and subOrderId to userId.
    /// </summary>
    /// <param name="orderId">
    /// The orderId to convert to userid.
    /// </param>
    /// <param name="subOrderId">
    /// The subOrderId to convert to userId.
    /// </param>
    /// <returns>
    /// userId.
    ///  </returns>
    internal static long ComposeOrderId(long orderId, int subOrderId)
    {
        // Range checks keep the composed value within MAX_ORDER_ID * 10 + 99.
        if (orderId < 0 || orderId > MAX_ORDER_ID)
        {
            throw new ArgumentException(
                string.Format(
                    TraceabilityStrings.InvalidArgumentFormat,
                    nameof(orderId),
                    ArgumentNotWithinRange + MAX_ORDER_ID),
                nameof(orderId));
        }

        if (subOrderId < 0 || subOrderId > MAX_SUB_ORDER_ID)
        {
            const string subOrderArgument = nameof(subOrderId);
            const string notInRange = ArgumentNotWithinRange + "99";

            throw new ArgumentException(
                string.Format(TraceabilityStrings.InvalidArgumentFormat, subOrderArgument, notInRange),
                subOrderArgument);
        }

        // The sub-order takes the last decimal digit: order 4304953165, sub 7 gives 43049531657. A
        // sub-order of 10..99 carries into the order digits, so SplitUserId does not get it back.
        const int subOrderModifier = 10;
        long subOrderInformation = (subOrderModifier * orderId) + subOrderId;

        return subOrderInformation;
    }

    /// <summary>
    /// Converts an orderId and prefix to an alphabetic userId. Note: This method only works for Alphabetic OrderIds.
    /// </summary>
    /// <param name="orderId">
    /// The orderId to convert to userid.
    /// </param>
    /// <param name="prefix">
    /// The prefic to convert to alphabeticorderId.
    /// </param>
    /// <returns>
    /// userId.
    ///  </returns>
    internal static long ComposeAlphabeticUserId(long orderId, string prefix)
    {
        // Only the first character counts and it must be lower case a..z; 'c' gives index 2, so
        // order 123 becomes 1000002000123. No range check is made here.
        int asciiOrderNumber = System.Text.Encoding.ASCII.GetBytes(prefix.ToCharArray())[0] - ASCII_LOWER_CASE_A_VALUE;

        long userId = MIN_ALPHABETIC_USER_ID + (MAX_USER_ID_FOREACH_LETTER * asciiOrderNumber) + orderId;

        return userId;
    }

    /// <summary>
    /// Converts userId to separate orderId = FullOrder and subOrderId = Product.
    /// </summary>
    /// <param name="userId">Generated userId.</param>
    /// <param name="orderId">This order id is the entire generated number except the last digit placed in the orderId.</param>
    /// <param name="subOrderId">This number will be the same as order Id’s extra digit is used to separate customer product.</param>
    /// <param name="validOrderIds">
    /// Set this boolean true if all orderIds are valid.
    /// A too large userId may throw you offs, check this boolean.
    /// </param>
    internal static void SplitUserId(long userId, out long orderId, out int subOrderId, out bool validOrderIds)
    {
        const long modifier = 10;

        // Integer division drops the last digit: 43049531657 gives order 4304953165 and sub 7. A
        // negative input gives a negative sub-order.
        long newOrderId = userId / modifier;
        
        subOrderId = (int)(userId - (modifier * newOrderId));

        orderId = newOrderId;
        
        // The split is always done; the flag only reports whether the input was within
        // 0..MAX_USER_ID.
        validOrderIds = userId >= 0 && userId <= MAX_USER_ID;
    }

    /// <summary>
    /// Converts AlphabeticUserId to orderId and prefix which represents the letter in the order string. Note: This method only works for Alphabetic UserIds.
    /// </summary>
    /// <param name="userId">Generated Alphabetic userId.</param>
    /// <param name="prefix">The prefix that represents the letter in the order string.</param>
    /// <returns>
    /// orderId.
    ///  </returns>
    internal static long DecodeAlphabeticUserId(long userId, out string prefix)
    {
        // Inverse of ComposeAlphabeticUserId: 1000002000123 gives index 2 ('c') and order 123. An
        // order id of 1,000,000 or more moves into the next letter.
        long orderId = userId - MIN_ALPHABETIC_USER_ID;

        int letterIndex = (int)(orderId / MAX_USER_ID_FOREACH_LETTER);

        orderId -= MAX_USER_ID_FOREACH_LETTER * letterIndex;

        ASCIIEncoding encoding = new ASCIIEncoding();
        byte[] bytes = new byte[] { (byte)(ASCII_LOWER_CASE_A_VALUE + letterIndex) };

        prefix = encoding.GetString(bytes);

        return orderId;
    }

    /// <summary>
    /// Used to check whether a userId is within the alphabetic user Id range or not.
    /// </summary>
    /// <param name="userId">The userId to check.</param>
    /// <returns>
    /// True if userId is within limits. False if userId is not within valid limits.
    /// </returns>
    internal static bool IsAlphabeticUserId(long userId)
    {
        // The upper bound is exclusive, so only letters a..z decode.
        return userId >= MIN_ALPHABETIC_USER_ID && userId < MAX_ALPHABETIC_USER_ID;
    }

    /// <summary>
    /// Converts the specified date time into a time stamp that has one count per minute.
    /// </summary>
    /// <param name="time">The <see cref="DateTime"/> to convert.</param>
    /// <returns>The minute count since this token's epoch (2000-1-1 00:00:00).</returns>
    internal static long ToTimestampMinutes(DateTime time)
    {
        var startTime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Local or unspecified times are converted to UTC first, so the count does not depend on
        // the time zone.
        var difference = time.ToUniversalTime() - startTime;

        // Partial minutes are dropped by the cast, so the round trip through ToDateTime loses
        // seconds.
        return (long)difference.TotalMinutes;
    }

    /// <summary>
    /// Converts the specified time stamp (as returned by <see cref="ToTimestampMinutes"/>) back to a <see cref="DateTime"/>.
    /// </summary>
    /// <param name="timeStamp">The time stamp, as returned by <see cref="ToTimestampMinutes"/>.</param>
    /// <returns>A <see cref="DateTime"/> in local time.</returns>
    internal static DateTime ToDateTime(long timeStamp)
    {
        var startTime = new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);

        // The result is local time even when the stamp came from a UTC value.
        return startTime.AddMinutes(timeStamp).ToLocalTime();
    }

    /// <summary>
    /// Retrieves a orderId or suborderId value[number] based on a string. 
    /// </summary>
    /// <param name="s">String containing order or suborder Id.</param>
    /// <returns>String containing "only" numbers</returns>
    private static string GetOrderOrSubOrderIdFromString(string s)
    {
        // Returned as string, since this method is only used for finding the orderString without the alphanumeric symbols.
        return s.Where(char.IsNumber).Aggregate(string.Empty, (current, c) => current + c.ToString());
    }
}
