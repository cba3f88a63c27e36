// Draws _CamTex with its alpha times _Alpha; TextureBlendAnimation draws one quad a texture.
Shader "Shaders/TextureBlend"
{
    Properties
    {
        _CamTex ("Texture", 2D) = "white" {}
        _Alpha ("Alpha", Float) = 1
    }
    SubShader
    {
        Tags { "Queue" = "Transparent" "RenderType" = "Transparent" }
        Pass
        {
            Blend SrcAlpha OneMinusSrcAlpha
            ZWrite Off
            Cull Off

            CGPROGRAM
            #pragma vertex vert
            #pragma fragment frag
            #include "UnityCG.cginc"

            sampler2D _CamTex;
            float _Alpha;

            struct v2f
            {
                float4 pos : SV_POSITION;
                float2 uv : TEXCOORD0;
            };

            v2f vert(appdata_img v)
            {
                v2f o;
                o.pos = UnityObjectToClipPos(v.vertex);
                o.uv = v.texcoord;
                return o;
            }

            fixed4 frag(v2f i) : SV_Target
            {
                fixed4 col = tex2D(_CamTex, i.uv);
                col.a *= _Alpha;
                return col;
            }
            ENDCG
        }
    }
}
