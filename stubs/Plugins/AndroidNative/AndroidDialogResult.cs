using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { YES, NO, CANCEL, CLICKED, CLOSED, USER_TOUCHED_OUTSIDE_DIALOG_WINDOW, RATED, REMIND, DECLINED }
