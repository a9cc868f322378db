/*
 * Extends the DtaPHRslt result with route detail rows and a colour and text that notify bound UI
 * when assigned.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

#nullable enable
namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS105;

public class RouteInformationAreaViewEntity : DtaPHRslt, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// When called without an argument, the calling member's name is filled in; the setters here
    /// pass it explicitly.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Starts as an empty list; adding items or replacing the list raises no change notification.
    /// </summary>
    public List<RouteInformationDetailAreaViewEntity> EntityPaths { get; set; } =
        new List<RouteInformationDetailAreaViewEntity>();

    private Color _disCountColor;

    public Color DisCountColor
    {
        get => _disCountColor;
        set
        {
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            _disCountColor = value;
            OnPropertyChanged(nameof(DisCountColor));
        }
    }

    private string _disCountText;

    public string DisCountText
    {
        get => _disCountText;
        set
        {
            _disCountText = value;
            OnPropertyChanged(nameof(DisCountText));
        }
    }

    public ContentView KaeiroJouhouEriaView { get; set; }
}
