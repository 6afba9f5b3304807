/*
 * Unit-tests the TextValidation checks directly, without the site. Check asserts that the one good
 * input passes and that every bad input fails, putting the failing input in the assert message.
 */
using System;
using Xunit;

public class TextValidationTests
{
    static void Check(Func<string, bool> validate, string good, params string[] bad)
    {
        Assert.True(validate(good));
        foreach (string input in bad)
            Assert.False(validate(input), input);
    }

    [Fact]
    public void UsernameAndPasswordAreOneAlphanumericWord()
    {
        // A leading digit is refused in a username but accepted in a password.
        Check(TextValidation.Validate_Username, "ann_lee-2", null, "", "ann lee", "ann!", "2ann");
        Check(TextValidation.Validate_Password, "2secret", null, "", "my secret", "secret!");
    }

    [Fact]
    public void EmailNeedsAUserAndADomain()
    {
        Check(TextValidation.Validate_Email, "ann.lee@mail.example.com", "ann@", "example.com");
    }

    [Fact]
    public void NamesAndAddressesRefuseLeadingSpacesAndOtherSigns()
    {
        Check(TextValidation.Validate_Name, "Mary-Ann Lee", null, "", " Ann", "Ann2");
        Check(TextValidation.Validate_Address, "12-14 High Street", null, "", " 12 High Street", "12, High Street");
    }

    [Fact]
    public void DateHasThreeNumbersInRange()
    {
        // The bad dates cover a missing part, day 32, month 0, year 3001 and a part that is not a
        // number.
        Check(TextValidation.Validate_Date, "31/12/1990", "12/1990", "32/12/1990", "12/0/1990", "12/12/3001", "aa/12/1990");
    }

    [Fact]
    public void TelephoneNumberIsFourOrMoreDigits()
    {
        Check(TextValidation.Validate_Telnum, "+44 113-496", "123", "0113 four");
    }
}
