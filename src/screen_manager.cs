/*
 * Fits the orthographic camera to the screen's aspect ratio against a 12.8 by 19.2 reference area
 * and moves registered elements toward the visible edges. sizeHandler computes the ratio and one
 * offset, then repositions everything. anchorElement records an element's current local position
 * as its base and places it at once, so it should be called while the element sits at its
 * reference-layout position. All state is static and kept in three parallel lists that share one
 * index per element. Elements with a top or bottom anchor are moved further by the banner height
 * when CAdsManager reports a visible banner.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


    public static class screen_manager {
        
        private static List<Transform> _aElement    = new List<Transform>();
        private static List<Vector3>   _aStartPos   = new List<Vector3>();
        private static List<TextAnchor> _aAnchor    = new List<TextAnchor>();
        
        
        public static float s_iOffsetX      = 0;
        public static float s_iOffsetY      = 0;
        
        public static float s_iScreenRatio  = 0;       

        
        public static void sizeHandler() {
            
            // Reference width divided by height, about 0.667.
            float fWidthRatio = settings.CANVAS_WIDTH/settings.CANVAS_HEIGHT;

            float fCurRatio = (float)Screen.width / (float)Screen.height;
            
            // For a 1080 by 1920 screen the current ratio is 0.5625, so this factor is about
            // 1.185.
            float fRatioToApplyOffset = fWidthRatio/fCurRatio;

            s_iScreenRatio = fRatioToApplyOffset;
            
            float fContentWidth;
            float fContentHeight;

            
            // The screen is narrower than the reference, so the camera's half-height stays 9.6 and
            // side elements move inward. With the factor 1.185, the visible width is 12.8 ×
            // 0.84375 = 10.8, so s_iOffsetX = (12.8 − 10.8) / 2 = 1.0.
            if(fCurRatio < fWidthRatio){
            
                fContentHeight                      = 9.6f;
                Camera.main.orthographicSize        = fContentHeight;
                                
                s_iOffsetX    =   (settings.CANVAS_WIDTH - (settings.CANVAS_WIDTH * (1/fRatioToApplyOffset)))/2;
                s_iOffsetY    =   0;
            }else{
                // The screen is wider than the reference: for 1536 by 2048 (ratio 0.75) the factor
                // is 0.889, the half-height becomes 8.53, and s_iOffsetY = (19.2 − 17.07) / 2 ≈
                // 1.07.
                fContentWidth                       = 9.6f * fRatioToApplyOffset;
                Camera.main.orthographicSize        = fContentWidth;   
                
                s_iOffsetY    =   (settings.CANVAS_HEIGHT - (settings.CANVAS_HEIGHT * fRatioToApplyOffset))/2;
                s_iOffsetX    =   0;
            }
            fitsElements();
        }
        

        public static void anchorElement(Transform oElement, TextAnchor oAnchor){  
            _eliminateElements();

            _aElement.Add(oElement);
            _aStartPos.Add(oElement.localPosition);
            _aAnchor.Add(oAnchor);
            fitsElements();                 
        }
        
        
        public static void fitsElements(){

            _eliminateElements();
            
            // Each pass starts from the stored base position, so repeated calls do not add up
            // offsets; anchors without a case here, such as MiddleCenter, keep their current
            // position.
            for(int i=0; i<_aElement.Count; i++){   
            
                switch(_aAnchor[i]){
                    case TextAnchor.UpperLeft:
                        _aElement[i].localPosition    =   new Vector3(_aStartPos[i].x + s_iOffsetX, _aStartPos[i].y - s_iOffsetY, _aStartPos[i].z);
                    break;            
                    case TextAnchor.UpperCenter:
                        _aElement[i].localPosition    =   new Vector3(_aStartPos[i].x,_aStartPos[i].y - s_iOffsetY, _aStartPos[i].z);
                    break;            
                    case TextAnchor.UpperRight:
                        _aElement[i].localPosition    =   new Vector3(_aStartPos[i].x - s_iOffsetX, _aStartPos[i].y - s_iOffsetY, _aStartPos[i].z);
                    break;     
                    case TextAnchor.MiddleLeft:
                        _aElement[i].localPosition    =   new Vector3(_aStartPos[i].x + s_iOffsetX, _aStartPos[i].y, _aStartPos[i].z);
                    break;
                    case TextAnchor.MiddleRight:
                        _aElement[i].localPosition    =   new Vector3(_aStartPos[i].x - s_iOffsetX, _aStartPos[i].y, _aStartPos[i].z);
                    break;                               
                    case TextAnchor.LowerLeft:
                        _aElement[i].localPosition    =   new Vector3( _aStartPos[i].x + s_iOffsetX, _aStartPos[i].y + s_iOffsetY, _aStartPos[i].z);
                    break;                    
                    case TextAnchor.LowerCenter:
                        _aElement[i].localPosition    =   new Vector3( _aStartPos[i].x, _aStartPos[i].y + s_iOffsetY, _aStartPos[i].z);
                    break;                    
                    case TextAnchor.LowerRight:
                        _aElement[i].localPosition    =   new Vector3(_aStartPos[i].x - s_iOffsetX, _aStartPos[i].y + s_iOffsetY, _aStartPos[i].z);
                    break;    
                }
                
                // The banner shift is applied after anchor placement: lower anchors move up for a
                // bottom banner and upper anchors move down for a top banner, by the height
                // CAdsManager returns.
                if(CAdsManager.s_oAdsManager && CAdsManager.s_oAdsManager.isBannerVisible()){
                    // motification elements by banner height
                    if(CAdsManager.s_oAdsManager.getBannerPos() == AdsBannerPosition.Bottom){
                        if(_aAnchor[i] == TextAnchor.LowerLeft || _aAnchor[i] == TextAnchor.LowerCenter || _aAnchor[i] == TextAnchor.LowerRight ){
                            _aElement[i].localPosition = new Vector3( _aElement[i].localPosition.x, _aElement[i].localPosition.y + (CAdsManager.s_oAdsManager.getBannerHeight()), _aElement[i].localPosition.z);
                        }                           
                    }else if( CAdsManager.s_oAdsManager.getBannerPos() == AdsBannerPosition.Top){
                        if(_aAnchor[i] == TextAnchor.UpperLeft || _aAnchor[i] == TextAnchor.UpperCenter || _aAnchor[i] == TextAnchor.UpperRight ){
                            _aElement[i].localPosition = new Vector3( _aElement[i].localPosition.x, _aElement[i].localPosition.y - (CAdsManager.s_oAdsManager.getBannerHeight()), _aElement[i].localPosition.z);
                        }                    
                    }
                }           
            }
        }

        private static void _eliminateElements(){
            // Runs backwards so RemoveAt does not skip entries, and removes the same index from
            // all three lists to keep them aligned; a destroyed Unity object compares equal to
            // null and is dropped here.
            for(int i=_aElement.Count-1;i>=0;i--){
                if(_aElement[i] == null){  
                    _aElement.RemoveAt(i);        
                    _aStartPos.RemoveAt(i);
                    _aAnchor.RemoveAt(i);
                }                                               
            } 
        }                
        
    }
