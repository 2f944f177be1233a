/*
 * Counts down from a fixed total using Time.time. On pause it folds each running stretch into
 * _accumulatedTime, so remaining time is the total minus accumulated time minus the current
 * stretch.
 */
using UnityEngine;

public class Timer {

  private readonly float _totalSeconds;
  private float? _startTime;
  private float _accumulatedTime;
  private bool? _paused;

  public Timer(int seconds) {
    _totalSeconds = seconds;
    Reset();
  }

  public void Reset() {
    _accumulatedTime = 0;
    _startTime = null;
    _paused = null;
  }
  public void Start() {
    if (!_startTime.HasValue) {
      _startTime = Time.time;
      _paused = false;
    }
  }
  /// <summary>
  /// Does nothing before Start, or when the timer is already in the requested state.
  /// </summary>
  public void Pause(bool wantToPause) {
    if (!_paused.HasValue || wantToPause == _paused.Value) {
      return;
    }

    if (wantToPause) {
      _paused = true;
      _accumulatedTime += (Time.time - _startTime.Value);
      _startTime = null;
    } else {
      _paused = false;
      _startTime = Time.time;
    }
  }

  /// <summary>
  /// Throws before Start or after Reset, because _paused is still null.
  /// </summary>
  public bool Paused { get { return _paused.Value; } }
  public bool Finished { get { return RemainingSeconds == 0; } }
  public float TotalSeconds { get { return _totalSeconds; } }
  
  /// <summary>
  /// Bonus time lowers accumulated time, then remaining is capped at the total. With total 60 and
  /// remaining 45, adding 20 gives 65, so accumulated time is raised by 5, leaving 60.
  /// </summary>
  public void AddSeconds(int seconds) {
    _accumulatedTime -= seconds;
    if (RemainingSeconds >= _totalSeconds) {
      _accumulatedTime += RemainingSeconds - _totalSeconds;
    }
  }

  public float RemainingSeconds {
    get {
      float seconds;
      if (!_startTime.HasValue) {
        seconds = _totalSeconds - _accumulatedTime;
      } else {
        seconds = _totalSeconds - _accumulatedTime - (Time.time - _startTime.Value);
      }
      // Mathf.Sign gives -1 only for negatives, so an overrun clamps to 0, which is what Finished
      // checks.
      return Mathf.Sign(seconds) == -1 ? 0 : seconds;
    }
  }
}
