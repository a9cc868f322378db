/*
 * Checks, through DataAnnotations' Validator, that FavoriteData's times accept four-digit HHmm
 * text or an empty string. Any other shape gives one result that names the field and contains
 * "HHmm". A DateTimeStringFormatAttribute built with an empty format throws when it is used.
 */
using System.ComponentModel.DataAnnotations;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using ZALTETOR.SPApp.ONPRE.Common.Const;
using Xunit;

namespace ZALTETOR.SPApp.Tests;

// The rules 007 puts on the data the app sends and receives, checked through DataAnnotations.
public class ApiModelValidationTests
{
    [Fact]
    public void FavoriteTimesMustBeHoursAndMinutes()
    {
        var favorite = new FavoriteData { DepartureTime = "0930", ArrivalTime = "" };
        Assert.True(Valid(favorite, out _));

        favorite.ArrivalTime = "9:30";
        Assert.False(Valid(favorite, out var results));
        var error = Assert.Single(results);
        Assert.Contains(nameof(FavoriteData.ArrivalTime), error.MemberNames);
        Assert.Contains("HHmm", error.ErrorMessage);
    }

    [Fact]
    public void AnEmptyFormatFailsLoudly()
    {
        Assert.Throws<InvalidOperationException>(() => new DateTimeStringFormatAttribute("").IsValid("0930"));
    }

    private static bool Valid(object model, out List<ValidationResult> results)
    {
        results = new List<ValidationResult>();
        // validateAllProperties: true makes TryValidateObject check format attributes such as the
        // time rule; without it only [Required] members are checked.
        return Validator.TryValidateObject(model, new ValidationContext(model), results, validateAllProperties: true);
    }
}
