; Emboss: a grey relief. The luminance of the difference between the upper-left and the
; lower-right neighbours, doubled, is added to a mid grey; the grey is premultiplied by the alpha.
ps_2_0
def c0, 0.002, 0.002, 0, 0  ; diagonal step to a neighbour
def c1, 0.299, 0.587, 0.114, 0
def c2, 0.5, 2, 0, 0        ; mid grey, relief strength
dcl t0.xy
dcl_2d s0
texld r0, t0, s0            ; r0 = colour under the pixel (for its alpha)
add r1.xy, t0, -c0          ; upper-left neighbour
add r2.xy, t0, c0           ; lower-right neighbour
texld r1, r1, s0
texld r2, r2, s0
sub r3, r1, r2              ; r3 = difference of the two diagonal neighbours
dp3 r3.x, r3, c1            ; r3.x = luminance of the difference
mad_sat r4, r3.x, c2.y, c2.x ; r4 = 0.5 + 2 * difference, in every component
mul r4, r4, r0.w            ; premultiply by the alpha
mov r4.w, r0.w              ; keep the alpha
mov oC0, r4
