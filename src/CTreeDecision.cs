/*
 * Stores search results as a table of nodes per depth, with rows numbered from 0 upward at each
 * depth. initNewNode appends an empty node at a depth, addNode fills that newest node with a move
 * and a rating, and getNode collects every node at a depth whose rating matches. Depths run from 0
 * to CModeMenu.s_iSearchDepth inclusive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CTreeDecision {

    private Dictionary<int, Dictionary<int, AIDecisionNodeInfo>> _oTree; // <iDepth, <nRow, AIDecisionNodeInfo>>

    public CTreeDecision(AIDecisionNodeInfo oInfo) {

        _oTree = new Dictionary<int, Dictionary<int, AIDecisionNodeInfo>>();

        for (int i = 0; i < CModeMenu.s_iSearchDepth + 1; i++) {
            _oTree[i] = new Dictionary<int, AIDecisionNodeInfo>();
        }
    }

    public void initNewNode(int iDepth) {
        // The key and the starting rating are both the current count, so rows stay 0, 1, 2 with no
        // gaps; addNode later overwrites the rating.
        _oTree[iDepth][_oTree[iDepth].Count] = new AIDecisionNodeInfo(_oTree[iDepth].Count, new MoveDescription(), iDepth);
    }

    public void addNode(int iParentRow, int iRate, MoveDescription aMove) {
        int iDepth = iParentRow + 1;
        // initNewNode must already have run for this depth; otherwise Count - 1 is -1 and the
        // lookup throws.
        int iIndex = _oTree[iDepth].Count - 1;
        _oTree[iDepth][iIndex].moves = aMove;
        _oTree[iDepth][iIndex].rating = iRate;
    }

    public List<AIDecisionNodeInfo> getNode(int iRate, int iDepth) {
        List<AIDecisionNodeInfo> aNodeInfo = new List<AIDecisionNodeInfo>();
        
        for (int i = 0; i < _oTree[iDepth].Count; i++) {         
            if (_oTree[iDepth][i].rating == iRate) {
                aNodeInfo.Add(_oTree[iDepth][i]);
            }
        }
        return aNodeInfo;
    }
}

public class AIDecisionNodeInfo {
    public int depth;
    public float rating;
    public MoveDescription moves;

    public AIDecisionNodeInfo() {
    }

    public AIDecisionNodeInfo(int iRating, MoveDescription aMoves, int iDepth) {
        this.depth = iDepth;
        this.rating = iRating;
        this.moves = aMoves;
    }
}
