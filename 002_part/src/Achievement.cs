using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum Achievement { ANewBeginning, BrotherCanYouHearMe, ThePathThatDivides, HymnOfAThousandVoices, TheRoadToRevolution }
