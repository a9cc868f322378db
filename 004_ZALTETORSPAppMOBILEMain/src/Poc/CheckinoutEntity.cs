/*
 * One row of the check-in/out list. Only BackgroundColor raises PropertyChanged, so changes to the
 * other properties after binding do not refresh the row.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Poc.Geofence;

/// <summary>
/// POC：チェックイン・アウト管理（Checkinoutmanage）の一覧の１行
/// </summary>
public class CheckinoutEntity : INotifyPropertyChanged
{
    /// <summary>
    /// Rows start white; another color marks the selected row.
    /// </summary>
    private Color _backgroundColor = Colors.White;

    public string Pnrref { get; set; }
    public string Ekcd { get; set; }
    /// <summary>発着区分（0：発、1：着）</summary>
    public string Hckbn { get; set; }
    public string Date { get; set; }
    public string ArmDate { get; set; }
    public string Enddate { get; set; }
    public string Title { get; set; }
    public string Message { get; set; }
    public string Identificationid { get; set; }
    /// <summary>駅名</summary>
    public string Eknm { get; set; }
    /// <summary>一覧の表示名（発：駅名 / 着：駅名）</summary>
    public string DisplayName { get; set; }

    /// <summary>
    /// 選択中の行の背景色
    /// </summary>
    public Color BackgroundColor
    {
        get => _backgroundColor;
        set
        {
            _backgroundColor = value;
            OnPropertyChanged();
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName fills in the calling property's name, so the setter raises the event for
    /// "BackgroundColor".
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
